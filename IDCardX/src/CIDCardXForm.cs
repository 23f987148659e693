/*
 * Runs a Windows Forms dialog that drives a card production service. At construction it fetches
 * card type and field definitions as XML, fills the card type list and a name/value grid, and
 * shows photo and signature previews. Selecting a card, editing a grid cell or capturing an image
 * rebuilds a preview request from the selected card node, the field template, the grid values and
 * the stored base64 images, then paints the returned front and back images. Producing or reading a
 * card sends a similar request with produce flags chosen through checkboxes, and fields the
 * service reports as read are written back into the grid, which raises a fresh preview. The
 * checkbox handlers keep "Produce All" and the individual options from being checked together, and
 * a flag stops their change events from re-entering each other.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.IO;
using System.Web.Services;
using System.Text;
using IDCardX.IDExpertSDK;

namespace IDCardX
{
	/// <summary>
	///	Main dialog for IDCardXForm  
	/// </summary>
	public class CIDCardXForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Re-entrancy guard for ControlCheckedApps. While it is true, the CheckedChanged handlers
		/// raised by that method's own changes call it again and return at once, instead of undoing
		/// what it just set.
		/// </summary>
		private bool bWithinControlCheckedApps=false;

////////////////////////////////////////////////
////////////////////////////////////////////////
// Host application specific declarations
////////////////////////////////////////////////
////////////////////////////////////////////////
        // Declare the DLL import for reading profile strings
        [System.Runtime.InteropServices.DllImport("kernel32")] 
		private static extern int GetPrivateProfileString(string section, string key,string def, StringBuilder retVal, int size, string filePath); 
		////////////////////////////////////////////////
		// Shows an image in a System.Windows.Forms.PictureBox
		// @param strBase64Data: [in] A string with a base64 representation of an image.
		// @param pb: [in] An instace of a System.Windows.Forms.PictureBox where the image will be displayed.
		private void ShowImage(string strBase64Data, PictureBox pb) 
		{
			// An empty string clears the picture box and returns before any base64 decoding.
			// The picture box's previous image is disposed once it is replaced.
			Image oldImage = pb.Image;
			if(strBase64Data != null && strBase64Data.Equals("")) { 
			  pb.Image = null;
			  if(null != oldImage) oldImage.Dispose();
			  return;
			}
			MemoryStream ms=null;
			Bitmap bmp=null;
			if(null != strBase64Data) 
			  ms = new MemoryStream(Convert.FromBase64String(strBase64Data));
			if(null != ms) 
			  bmp = new Bitmap(ms);
			// The scale factor fits the whole image inside the box and keeps its aspect ratio.
			// When the box is relatively wider than the image, height bounds the scale; otherwise
			// width does. Example: a 200x200 box and a 400x200 image give 1.0 > 2.0, which is
			// false, so nRatio = 200/400 = 0.5 and the scaled image is 200x100.
			double nRatio = 1.0;
			if( ((double)pb.Width / (double)pb.Height) > ((double)bmp.Width /(double)bmp.Height) ) 
			  nRatio = (double)pb.Height / (double)bmp.Height;
			else 
			  nRatio = (double)pb.Width / (double)bmp.Width;
			Size sz = new Size( (int)(bmp.Width*nRatio), (int)(bmp.Height*nRatio) );

			// bmp2 is a new bitmap drawn from bmp, so the decoded bitmap can be released and then
			// the stream it was read from; the bitmap is disposed before its backing stream.
			Bitmap bmp2 = new Bitmap (bmp, sz.Width, sz.Height);
			bmp.Dispose();
			ms.Dispose();
			// The old image is disposed only after the new one is assigned, so the box never shows
			// a disposed image.
			pb.Image = bmp2;
			if(null != oldImage) oldImage.Dispose();
			// CenterImage draws the already scaled bitmap unstretched in the middle of the box, so
			// nRatio alone decides its displayed size.
			pb.SizeMode = PictureBoxSizeMode.CenterImage;
		}
		////////////////////////////////////////////////
		// Shows a MessageBox with a formatted error message
		// @param res: [in] Error number   
		// @param resText: [in] Error description 
		internal static void DisplayError(int res, string resText)
		{
			// Called for any nonzero service result; the numeric code and the service's return
			// text are joined into one message.
			string strError;
			strError = "Error processing the request (returned error code: " + res + 
				" error text: " + resText + ")";
			MessageBox.Show(strError);
		}
		////////////////////////////////////////////////
		// Class CTextField is a helper class to easier handle card text fields
		// displayed in a grid  
		private class CTextField
		{
			/// <summary>
			/// Internal field name. It is the key matched against the name attribute of text fields
			/// in requests and responses.
			/// </summary>
			public string m_strName;
			/// <summary>
			/// Label shown in the grid's name column through ToString.
			/// </summary>
			public string m_strText;
			////////////////////////////////////////////////
			// Constructor 
			public CTextField(string strName, string strText)
			{
				m_strName = strName;
				m_strText = strText;
			}
			////////////////////////////////////////////////
			// Gets a string representation of this object 
			// @Return: a string representation of this object  
			public override string ToString()
			{
				// when stored in a combo box we just need the text
				return m_strText;
			}
		}
		////////////////////////////////////////////////
		// Class CCardElement is a helper class to easier handle card definitions 
		// displayed in the card combo box    
		private class CCardElement
		{
			/// <summary>
			/// Card type node from the cached card types document. Callers clone or import it
			/// before adding attributes or children, so this node itself stays unchanged.
			/// </summary>
			private XmlNode m_node;
			////////////////////////////////////////////////
			// Constructor 
			// @param node: Card definition node   
			public CCardElement(XmlNode node)
			{
				m_node=node;
			}
			////////////////////////////////////////////////
			// Gets a card definition node 
			// @Return: Card definition node.  
			public XmlNode GetNode()
			{
				return m_node;
			}
			////////////////////////////////////////////////
			// Gets a string representation of this object 
			// @Return: a string representation of this object (the card name).  
			public override string ToString()
			{
				// when stored in a combo box we just need the name
				return m_node.Attributes.GetNamedItem("name").Value;
			}
		}               
		/// <summary>
		/// Card type list returned by the service's Cards call and parsed once in the constructor;
		/// each child of its root becomes one combo box item.
		/// </summary>
		private XmlDocument m_xmlDocCardTypes = null;
		/// <summary>
		/// Field template returned by the Fields call. It is imported into each preview, job and
		/// read request, and its text children define the grid rows.
		/// </summary>
		private XmlDocument m_xmlDocFields = null;
		/// <summary>
		/// Base64 photo data from the last successful photo capture. It is empty until then and is
		/// inserted as the text of the photo field in every preview and job request.
		/// </summary>
		private string m_strBase64DataPhoto="";
		/// <summary>
		/// Base64 signature data from the last successful signature capture. It is empty until then
		/// and is inserted as the text of the signature field in every preview and job request.
		/// </summary>
		private string m_strBase64DataSignature="";
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		/// <summary>
		/// When checked, each option checkbox other than Produce All sets produce="true" on one
		/// matching applications child. OnSelectCard enables an option only if the selected card
		/// defines that child.
		/// </summary>
		private System.Windows.Forms.CheckBox m_cbOptPrintFront;
		/// <summary>
		/// Column 0 holds a CTextField object; column 1 holds the value the user types or a card
		/// read fills in.
		/// </summary>
		private System.Windows.Forms.DataGridView m_dataGrid;
		/// <summary>
		/// Items are CCardElement objects; changing the selection runs OnSelectCard.
		/// </summary>
		private System.Windows.Forms.ComboBox cbCardTypes;
		private System.Windows.Forms.CheckBox m_cbOptUhfChip;
		private System.Windows.Forms.CheckBox m_cbOptProxifChip;
		private System.Windows.Forms.CheckBox m_cbOptHitagChip;
		private System.Windows.Forms.CheckBox m_cbOptLegicChip;
		private System.Windows.Forms.CheckBox m_cbOptMifareChip;
		private System.Windows.Forms.CheckBox m_cbOptContactChip;
		private System.Windows.Forms.CheckBox m_cbOptMagstripe;
		private System.Windows.Forms.CheckBox m_cbOptPrintBack;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnPrinterControl;
		private System.Windows.Forms.Button m_btnCardProduction;
		private System.Windows.Forms.Button m_btnReadCard;
		private System.Windows.Forms.DataGridViewTextBoxColumn clName;
		private System.Windows.Forms.DataGridViewTextBoxColumn clValue;
		private System.Windows.Forms.Button CaptureSignature;
		private System.Windows.Forms.Button CaptureImage;
		private System.Windows.Forms.PictureBox m_pbPhoto;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.PictureBox m_pbSignature;
		private System.Windows.Forms.PictureBox m_pbBack;
		private System.Windows.Forms.PictureBox m_pbFront;
		/// <summary>
		/// When checked, the whole applications node of a job gets produce="true".
		/// ControlCheckedApps keeps it from being checked together with the individual options.
		/// </summary>
		private System.Windows.Forms.CheckBox m_cbOptProduceAll;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		////////////////////////////////////////////////
		// Constructor
		public CIDCardXForm()
		{
			//
			// Required for Windows Form Designer support
			//
			try 
			{
				// The controls must exist before the grid is resized and filled, so this runs
				// first.
				InitializeComponent();
				// Passing the current width as the previous width makes the resize ratio 100. The
				// columns keep their widths, and only the last one is stretched or shrunk to fill
				// the client area.
				int nPrevGridWidth = m_dataGrid.Width;
				ResizeGrid(m_dataGrid, ref nPrevGridWidth);

				CCardElement selectedCard = null;
				// Each request in this class creates its own service proxy; none is kept in a
				// field.
				IDProductionService psrv = new IDProductionService();
				string ret;
				string output;
				// Only the XML in output is used here. If it cannot be parsed, the exception ends
				// the constructor's loading and its message is shown.
				int multires = psrv.Cards("", out ret, out output);
				//
				// Cache card descriptions being returned from the server 
				//
				m_xmlDocCardTypes = new XmlDocument();
				m_xmlDocCardTypes.LoadXml(output);
				XmlNode node;
				// Every child of the root becomes one combo entry in document order. When several
				// carry default="true", the last of them is the one remembered.
				foreach(XmlNode child in m_xmlDocCardTypes.DocumentElement.ChildNodes)
				{
					CCardElement ce = new CCardElement(child);
					cbCardTypes.Items.Add(ce);
					node = child.Attributes.GetNamedItem("default");
					if( null != node && node.Value.Equals("true"))
						selectedCard = ce;
				}
				//
				// Cache card fields being returned from the server 
				//
				multires = psrv.Fields("", out ret, out output);
				m_xmlDocFields = new XmlDocument();
				m_xmlDocFields.LoadXml(output);

				// Only text elements get grid rows, each starting with an empty value. Photo and
				// signature elements are filled from the stored base64 strings instead.
				foreach(XmlNode child in m_xmlDocFields.DocumentElement.ChildNodes)
				{
					if( child.Name == "text" ) 
					{
						string strName = child.Attributes.GetNamedItem("name").Value;
						string strText = child.Attributes.GetNamedItem("text").Value;
						CTextField tf = new CTextField(strName, strText);
						m_dataGrid.Rows.Add(tf, "");
					}
				}
				//
				// Select the default card or the 1st card
				//
				if(cbCardTypes.Items.Count>0)
				{
					// Setting SelectedItem raises SelectedIndexChanged, so OnSelectCard builds the
					// first card preview here, after the grid rows already exist.
					if(null!=selectedCard)
						cbCardTypes.SelectedItem=selectedCard;
					else
						cbCardTypes.SelectedItem=cbCardTypes.Items[0];
				}

				// The photo and signature boxes only get preview images here. With capture off,
				// the base64 fields are not written and stay empty.
				ImagePreviewOrImageCapture(
					false,	// preview
					"photo",	//strType,
					"jpg",	//strFormat,
					"symbol_photo.jpg",	//strSymbol,
					m_pbPhoto,	//pbPreview,
					ref m_strBase64DataPhoto	//strBase64Data
					);
				ImagePreviewOrImageCapture(
					false,	// preview
					"signature",	//strType,
					"jpg",	//strFormat,
					"symbol_signature.jpg",	//strSymbol,
					m_pbSignature,	//pbPreview,
					ref m_strBase64DataSignature	//strBase64Data
					);
 
			}
			catch (Exception ex)
			{
				// Any failure during loading is shown in a message box, and the form still opens
				// with whatever was filled in before the failure.
				MessageBox.Show(ex.Message);
			}

		}
		////////////////////////////////////////////////
		// Resizes a DataGridView to fit into it's parent area
		// @param dataGrid [in] The DataGridView object
		// @param prevWidth [in,out] Not zero if the DataGridView instance have been resized
		public void ResizeGrid(DataGridView dataGrid, ref int prevWidth)
		{
			try
			{
			// A zero previous width is replaced by the current width, which gives a ratio of 100.
			// gridWidth is the space taken by the vertical scroll bar, the row headers and two
			// border pixels. resizeRatio is the integer percentage change in the remaining space
			// since the last call. Example: with gridWidth 60, previous width 362 and new width
			// 422, the ratio is 100*362/302 = 119.
			if (prevWidth == 0) prevWidth = dataGrid.Width;

			// calculate client width of the grid
			int gridWidth = SystemInformation.VerticalScrollBarWidth + dataGrid.RowHeadersWidth + 2;

			// calculate resize ratio
			int resizeRatio = (100 * (dataGrid.Width - gridWidth)) / (prevWidth - gridWidth);

			// the grid is being resized
			int newWidth;
			int sumWidth = 0;
			DataGridViewColumn lastColumn = null;
			// Each visible column is scaled by the ratio, rounded to the nearest pixel by the +50,
			// and held at its MinimumWidth; hidden columns are skipped and not counted. Example:
			// 140 at ratio 119 gives (16660+50)/100 = 167.
			for (int i = 0; i < dataGrid.ColumnCount; i++)
			{
            if (!dataGrid.Columns[i].Visible) continue;

            // calculate new column width
            newWidth = (dataGrid.Columns[i].Width * resizeRatio + 50) / 100;
			dataGrid.Columns[i].Width = Math.Max(newWidth, dataGrid.Columns[i].MinimumWidth);

            sumWidth += dataGrid.Columns[i].Width;
            lastColumn = dataGrid.Columns[i];
        }
        // With no visible column there is nothing to adjust, and prevWidth is left unchanged.
        if (lastColumn == null) return;
        // adjust last column for round effect
        newWidth = dataGrid.Width - sumWidth + lastColumn.Width - gridWidth;
        // Rounding and minimum widths can leave the sum off by a few pixels, so the last visible
        // column absorbs the difference. Example: width 362, gridWidth 60 and columns 140 and 220
        // give 362 - 360 + 220 - 60 = 162, so the columns total 302, the client width.
        lastColumn.Width = Math.Max(newWidth, lastColumn.MinimumWidth);
        // Stored so the next call scales relative to this width.
        prevWidth = dataGrid.Width;
    }
        catch ( Exception ex )
        {
            MessageBox.Show( ex.Message );
        }
    
    }
		////////////////////////////////////////////////
		// Generates a card preview XML or a card XML job, calls either
		// IDProductionService.CardPreview or IDProductionService.CardJob and displays the result
		// @param bCardJob: [in] true for generating a card job, false for generating a card preview  
    private void CreateCardPreviewOrCardJob(bool bCardJob) 
    {
        try 
        {
            // With no card type loaded or none selected there is nothing to build, so no request
            // is sent.
            if(cbCardTypes.Items.Count == 0 || cbCardTypes.SelectedIndex == -1) return;
            //
            // build an XML document request
            //
            // <card_job>
            // <card_type name="IDCARDX_1_CARD">
            // <applications>
            // <preview/>
            // <front produce="true"/>
            // <back produce="true"/>
            // <magstripe produce="true"/>
            // <chip produce="true"/>
            // <mifare produce="true"/>
            // <legic produce="true"/>
            // <hitag produce="true"/>
            // <proxif produce="true"/>
            // <uhf produce="true"/>
            // </applications>
            // <fields>
            // <text name="FRONT_HEADING">...</text>
            // <text name="FRONT_FULLNAME">...</text>
            // <photo rotate="90" mirror="horizontal">base64data</photo>
            // <signature rotate="0" mirror="none">base64data</signature>
            // </fields>
            //  </card_type>
            // </card_job>
            // 
            // For a job the card type sits under a card_job root. For a preview the card type node
            // is itself the document root.
            XmlElement xmlElemCardJob = null; 
            XmlNode xmlDoc;
            XmlDocument xmlDocument = new XmlDocument();
            if(bCardJob)
            {
                xmlElemCardJob = xmlDocument.CreateElement("card_job");
                xmlDocument.AppendChild(xmlElemCardJob);
                xmlDoc = xmlElemCardJob;
            }
            else 
            {
                // Card document
                xmlDoc = xmlDocument;
            }
            //
            // Create an empty card type node
            //
            XmlNode xmlNodeCardType = ((CCardElement)cbCardTypes.Items[cbCardTypes.SelectedIndex]).GetNode().Clone();
            // 
            // Append card type node to the card job node (<card_type name="IDCARDX_1_CARD">...</card_type>)
            //
            xmlNodeCardType = xmlDoc.AppendChild(xmlDocument.ImportNode(xmlNodeCardType, true));


            // Job requests only. Each checked option adds produce="true" to its node under
            // applications when the selected card defines that node, and is skipped otherwise.
            // Produce All marks the applications node itself.
            XmlNode xmlNodeApps;
            if(bCardJob)
            {
                xmlNodeApps = null;
                if(m_cbOptProduceAll.Checked)
                    if(null != (xmlNodeApps=xmlNodeCardType.SelectSingleNode("applications")))
                        xmlNodeApps.Attributes.Append(xmlDocument.CreateAttribute("produce")).Value = "true";
                if(m_cbOptPrintFront.Checked)
                    if(null != (xmlNodeApps=xmlNodeCardType.SelectSingleNode("applications/front")))
                        xmlNodeApps.Attributes.Append(xmlDocument.CreateAttribute("produce")).Value = "true";
                if(m_cbOptPrintBack.Checked)
                    if(null != (xmlNodeApps=xmlNodeCardType.SelectSingleNode("applications/back")))
                        xmlNodeApps.Attributes.Append(xmlDocument.CreateAttribute("produce")).Value = "true";
                if(m_cbOptMagstripe.Checked)
                    if(null != (xmlNodeApps=xmlNodeCardType.SelectSingleNode("applications/magstripe")))
                        xmlNodeApps.Attributes.Append(xmlDocument.CreateAttribute("produce")).Value = "true";
                if(m_cbOptContactChip.Checked)
                    if(null != (xmlNodeApps=xmlNodeCardType.SelectSingleNode("applications/chip")))
                        xmlNodeApps.Attributes.Append(xmlDocument.CreateAttribute("produce")).Value = "true";
                if(m_cbOptMifareChip.Checked)
                    if(null != (xmlNodeApps=xmlNodeCardType.SelectSingleNode("applications/mifare")))
                        xmlNodeApps.Attributes.Append(xmlDocument.CreateAttribute("produce")).Value = "true";
                if(m_cbOptLegicChip.Checked)
                    if(null != (xmlNodeApps=xmlNodeCardType.SelectSingleNode("applications/legic")))
                        xmlNodeApps.Attributes.Append(xmlDocument.CreateAttribute("produce")).Value = "true";
                if(m_cbOptHitagChip.Checked)
                    if(null != (xmlNodeApps=xmlNodeCardType.SelectSingleNode("applications/hitag")))
                        xmlNodeApps.Attributes.Append(xmlDocument.CreateAttribute("produce")).Value = "true";
                if(m_cbOptProxifChip.Checked)
                    if(null != (xmlNodeApps=xmlNodeCardType.SelectSingleNode("applications/proxif")))
                        xmlNodeApps.Attributes.Append(xmlDocument.CreateAttribute("produce")).Value = "true";
                if(m_cbOptUhfChip.Checked)
                    if(null != (xmlNodeApps=xmlNodeCardType.SelectSingleNode("applications/uhf")))
                        xmlNodeApps.Attributes.Append(xmlDocument.CreateAttribute("produce")).Value = "true";
            }
            else 
            {
                // Preview requests get a preview element instead. Its front_data and back_data
                // attributes are read back from the response, and its maximum size comes from the
                // front picture box so the returned PNG fits the previews.
                XmlNode xmlNodePreview = xmlNodeCardType.AppendChild(xmlDocument.CreateElement("preview"));
                xmlNodePreview.Attributes.Append(xmlDocument.CreateAttribute("front_data")).Value = "";
                xmlNodePreview.Attributes.Append(xmlDocument.CreateAttribute("back_data")).Value = "";
                xmlNodePreview.Attributes.Append(xmlDocument.CreateAttribute("format")).Value = "png";
				xmlNodePreview.Attributes.Append(xmlDocument.CreateAttribute("max_width")).Value = m_pbFront.Size.Width.ToString();
				xmlNodePreview.Attributes.Append(xmlDocument.CreateAttribute("max_height")).Value = m_pbFront.Size.Height.ToString();
            }

            // The field template is copied into the request document each time, so the cached
            // template never receives values.
            XmlNode xmlNodeFields = xmlDocument.ImportNode(m_xmlDocFields.DocumentElement, true);

            // Append fields node to the card type document
            xmlNodeCardType.AppendChild(xmlNodeFields);

            // Fill the card job document with values from the value grid
            foreach(XmlNode field in xmlNodeCardType.SelectSingleNode("fields").ChildNodes)
            {
                // For each text field, the grid is searched for a row with the same name. The
                // first matching row with a non-null value supplies the text and ends the search;
                // a field with no such row stays empty.
                if(field.Name == "text")
                {
                    string strName = field.Attributes.GetNamedItem("name").Value;
                    //
                    // Get value from the grid
                    //
                    for(int j=0; j<m_dataGrid.RowCount; j++)
                    {
                        string strTmp = ((CTextField)m_dataGrid.Rows[j].Cells[0].Value).m_strName; // field name
                        if(strTmp.Equals(strName)) 
                        {

                            object val = m_dataGrid.Rows[j].Cells[1].Value;
                            if (null != val)
                            {
                                field.AppendChild(xmlDocument.CreateTextNode(val.ToString()));
                                break;
                            }
                        }
                    }

                }
				// Photo and signature fields get the stored base64 strings, which are empty until
				// a capture succeeds.
				if(field.Name == "photo")
				{
                    field.AppendChild(xmlDocument.CreateTextNode(m_strBase64DataPhoto));
				}
				if(field.Name == "signature")
				{
                    field.AppendChild(xmlDocument.CreateTextNode(m_strBase64DataSignature));
				}
            }
			//
			// Make sure to set "managed_mode" to "true" if you want to exchange
			// field values with the service e.g. if you need to be notified if a field has been read as in this example
			//
			xmlNodeCardType.Attributes.Append(xmlDocument.CreateAttribute("managed_mode")).Value = "true";
	        //
			// call the card preview service 
			//
			String ret;	//return value
			String output;	// out parameter
			IDProductionService psrv = new IDProductionService();
			int multires;
			// The same document goes to CardJob or CardPreview; both return a result code, a
			// return text and output XML.
			if (bCardJob)
				multires = psrv.CardJob(xmlDocument.OuterXml, out ret, out output);
			else 
				multires = psrv.CardPreview(xmlDocument.OuterXml, out ret, out output);
			// Only a zero result is processed; any other code leaves the grid and previews
			// unchanged and is shown in a message box.
			if(multires == 0) // succeeded 
			{
				if(bCardJob) 
				{
					XmlDocument xmlDocumentOut = new XmlDocument();
					xmlDocumentOut.LoadXml(output);

					// The first fields element anywhere in the response is used.
					XmlNode xmlNode = xmlDocumentOut.GetElementsByTagName("fields").Item(0);
					foreach(XmlNode field in xmlNode.ChildNodes)
					{
						XmlNode attrRead = field.Attributes.GetNamedItem("read");
						// Only text fields the service marks read="true" change the grid.
						if(field.Name == "text" && null != attrRead && attrRead.Value == "true")
						{
							string strName, strValue; 
							strName = field.Attributes.GetNamedItem("name").Value;
							strValue = field.InnerText;
							// update the grid
							for(int j=0; j<m_dataGrid.RowCount; j++)
							{
								string strTmp = ((CTextField)m_dataGrid.Rows[j].Cells[0].Value).m_strName; // field name
								if(strTmp.Equals(strName))
								{
									// Every row with that name is updated. Each change raises
									// CellValueChanged, which rebuilds the preview.
									m_dataGrid.Rows[j].Cells[1].Value=strValue;
								}
							}
						}
					}
				}
				else 
				{
					XmlDocument xmlDocumentOut = new XmlDocument();
					xmlDocumentOut.LoadXml(output);


					//
					// Get front and back image data and display
					//
					String front_data = xmlDocumentOut.SelectSingleNode("card/preview").Attributes.GetNamedItem("front_data").Value;
					// Both images come from the card/preview node of the response. Each goes
					// through ShowImage, where an empty string clears that box.
					String back_data = xmlDocumentOut.SelectSingleNode("card/preview").Attributes.GetNamedItem("back_data").Value;
					ShowImage(front_data, m_pbFront);
					ShowImage(back_data, m_pbBack);
				}
			}
			else
				DisplayError(multires, ret);
       }
        catch ( Exception ex )
        {
            MessageBox.Show( ex.Message );
        }
	}
		////////////////////////////////////////////////
		// Event handler invoked when the user selects a card from a card type list    
        private void OnSelectCard(object sender, System.EventArgs e)
        {
            try
            {
				//
				// Refresh the card view
				//
				CreateCardPreviewOrCardJob(false);
				//
				// Disable the "Print Front Layout", "Print Back Layout" and card stripe / chip buttons
				// if the card does not support printing or a card stripe or a card chip.
				//
				if(cbCardTypes.Items.Count==0 || cbCardTypes.SelectedIndex == -1) return;

				// The node is only read here, to decide which options the selected card supports.
				CCardElement ce = (CCardElement)cbCardTypes.Items[cbCardTypes.SelectedIndex];
				XmlNode node = ce.GetNode();
				if(null != node) 
				{
					// Each option is enabled only when the selected card defines the matching
					// applications child.
					m_cbOptPrintFront.Enabled = (node.SelectSingleNode("applications/front") != null);
					m_cbOptPrintBack.Enabled = (node.SelectSingleNode("applications/back") != null);
					m_cbOptMagstripe.Enabled = (node.SelectSingleNode("applications/magstripe") != null);
					m_cbOptContactChip.Enabled = (node.SelectSingleNode("applications/chip") != null);
					m_cbOptMifareChip.Enabled = (node.SelectSingleNode("applications/mifare") != null);
					m_cbOptLegicChip.Enabled = (node.SelectSingleNode("applications/legic") != null);
					m_cbOptHitagChip.Enabled = (node.SelectSingleNode("applications/hitag") != null);
					m_cbOptProxifChip.Enabled = (node.SelectSingleNode("applications/proxif") != null);
					m_cbOptUhfChip.Enabled = (node.SelectSingleNode("applications/uhf") != null);
					//
					// Clear checkboxes
					//
					m_cbOptPrintFront.Checked = false;
					m_cbOptPrintBack.Checked = false;
					m_cbOptMagstripe.Checked = false;
					m_cbOptContactChip.Checked = false;
					m_cbOptMifareChip.Checked = false;
					m_cbOptLegicChip.Checked = false;
					m_cbOptHitagChip.Checked = false;
					m_cbOptProxifChip.Checked = false;
					m_cbOptUhfChip.Checked = false;
				}
				// A newly selected card therefore starts with all individual options cleared and
				// Produce All checked. The guard flag stops the Produce All change event raised
				// here from clearing anything again.
				ControlCheckedApps(true, true);
            }
            catch ( Exception ex )
            {
                MessageBox.Show( ex.Message );
            }
        }
		////////////////////////////////////////////////
		// Event handler invoked when the user clicks on the m_btnCardProduction button    
        private void OnCardProduction_Click(object sender, System.EventArgs e)
        {
            // Produces a card from the current grid values, images and options; fields the service
            // reports as read are written back into the grid.
            CreateCardPreviewOrCardJob(true);
        }    
		////////////////////////////////////////////////
		// Event handler invoked when one or more cells in a grid has been modified    
        private void OnDataGridValueChanged(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            // Fires for each committed cell change, including values written by card reads and job
            // responses, so every change sends a new preview request.
            CreateCardPreviewOrCardJob(false);
        }
		////////////////////////////////////////////////
		// Captures an image or creates a preview of an image 
		// @param bImageCapture: [in] true: call the ImageCapture service, false: call the ImagePreview service 
		// @param strType: [in] image type (photo|signature)
		// @param strFormat: [in] destination image format (eg.: "bmp","jpeg","png")
		// @param strSymbol: [in] Symbol image file name
		// @param pbPreview: [in] An instance of a PictureBox used for capturing or preview
		// @param strBase64Data: [in,out] receives the captured image data if bImageCapture set to true
		// @Return: 0 if the request was handled by the service, otherwise < 0 (see the error code and error text)
		private int ImagePreviewOrImageCapture(
			bool bImageCapture,
			string strType,
			string strFormat,
			string strSymbol,
			PictureBox pbPreview,
			ref string strBase64Data
			)
		{
			try 
			{
				IDProductionService service = new IDProductionService();

				// <image type="photo" format="png">
				// <result data=""/>
				// <preview data=""/>
				// </image>
				XmlDocument xmlDocument = new XmlDocument();
				// The request root image carries the type and format. A result element with a data
				// attribute is asked for only on capture, and the preview data on every call.
				XmlNode xmlNodeImage = xmlDocument.AppendChild(xmlDocument.CreateElement("image"));
				XmlNode xmlNodeResult = xmlNodeImage.AppendChild(xmlDocument.CreateElement("result"));
				XmlNode xmlPreview = xmlNodeImage.AppendChild(xmlDocument.CreateElement("preview"));
				//
				// Create the input XML - request format
				//
				xmlNodeImage.Attributes.Append(xmlDocument.CreateAttribute("type")).Value = strType;
				xmlNodeImage.Attributes.Append(xmlDocument.CreateAttribute("format")).Value = strFormat;
				if(bImageCapture)
					xmlNodeResult.Attributes.Append(xmlDocument.CreateAttribute("data")).Value = "";
				xmlPreview.Attributes.Append(xmlDocument.CreateAttribute("data")).Value = "";
				//
				// Call the service
				//
				string ret;	//return value
				string output;	// out parameter
				int multires=0;
				if(bImageCapture)
					multires = service.ImageCapture(xmlDocument.OuterXml, out ret, out output);
				else 
					multires= service.ImagePreview(xmlDocument.OuterXml, out ret, out output);
				//
				// Get preview image and display it
				//
				if(multires == 0)
				{
					XmlDocument xmlDocumentOut = new XmlDocument();
					xmlDocumentOut.LoadXml(output);
					// Get response
					string data = xmlDocumentOut.DocumentElement.SelectSingleNode("preview").Attributes.GetNamedItem("data").Value;
					// The preview image is shown in both modes. On capture, the result data is
					// also handed back through the ref argument, which the caller keeps for later
					// card requests.
					ShowImage(data, pbPreview);
					if(bImageCapture) 
						strBase64Data = xmlDocumentOut.DocumentElement.SelectSingleNode("result").Attributes.GetNamedItem("data").Value;
				}
				else if( multires != -2) //(just ignore if a device has not been installed) 
				{
					// A -2 result returns silently; any other nonzero result is reported here and
					// still returned.
					DisplayError(multires, ret);
				}
				return multires;
			}
			catch( Exception ex)
			{
				MessageBox.Show(ex.Message);
				// Exceptions are reported here and turned into -1, so callers see a nonzero result
				// and skip refreshing the card preview.
				return -1;
			}
			
		}
		////////////////////////////////////////////////
		// Event handler invoked when the user clicks on the "Capture Signature" button or doubleclicks on the signature preview  
		private void OnCaptureSignature(object sender, System.EventArgs e)
		{
			// The card preview is rebuilt only after a successful capture, so it picks up the new
			// signature data.
			if(0 == ImagePreviewOrImageCapture(
				true,	// image capture
				"signature",	//strType,
				"jpg",	//strFormat,
				"symbol_signature.jpg",	//strSymbol,
				m_pbSignature,	//pbPreview,
				ref m_strBase64DataSignature	//strBase64Data
				))
			{
				// Update the card preview
				CreateCardPreviewOrCardJob(false);
			}
		}
		////////////////////////////////////////////////
		// Event handler invoked when the user clicks on the "CapturePhoto" button or doubleclicks on the photo preview  
		private void OnCapturePhoto(object sender, System.EventArgs e)
		{
			// The card preview is rebuilt only after a successful capture, so it picks up the new
			// photo data.
			if(0 == ImagePreviewOrImageCapture(
				true,	// image capture
				"photo",	//strType,
				"jpg",	//strFormat,
				"symbol_photo.jpg",	//strSymbol,
				m_pbPhoto,	//pbPreview,
				ref m_strBase64DataPhoto	//strBase64Data
				))
			{
				// Update the card preview
				CreateCardPreviewOrCardJob(false);
			}
		}
		////////////////////////////////////////////////
		// Event handler invoked when the user clicks on the "Printer Control" button  
		private void btnPrinterControl_Click(object sender, System.EventArgs e)
		{
			CPrinterControlDlg psd = new CPrinterControlDlg();
			// Shows the printer control dialog modally with this form as owner; this handler waits
			// until that dialog closes.
			psd.ShowDialog(this);
		}
		////////////////////////////////////////////////
		// Event handler invoked when the user clicks on the "ReadID" button  
		private void OnReadCard(object sender, System.EventArgs e)
		{
			try
			{
				// Construct the request XML, see a sample below:
				//
				// <card_type name="IDCARDX_2_CARD" managed_mode="true">
				//   <applications mode="read">
				//     <magstripe produce="true"/>
				//     <uhf produce="true"/>
				//   </applications>
				//   <fields>
				//    <text name="line1" ... />
				//    <text name="line2" ... />
				//   </fields>
				// </card_type>
				//

				//
				// get card type and use it as the root element
				//
				CCardElement ce = (CCardElement)cbCardTypes.Items[cbCardTypes.SelectedIndex];
				// The selected card node is imported as the document root. With no selection the
				// Items indexer throws, and the catch shows the message.
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.AppendChild(xmlDocument.ImportNode(ce.GetNode(), true));
				//
				// set read mode and read access
				//
				xmlDocument.DocumentElement.SelectSingleNode("applications").Attributes.Append(xmlDocument.CreateAttribute("mode")).Value="read";
				//
				// set read options on the card type
				//
				XmlNode xmlNodeApps=null;
				// Sets the same produce flags as a card job, applied under the applications node
				// that was just put in read mode.
				if(m_cbOptPrintFront.Checked)
					if(null != (xmlNodeApps=xmlDocument.DocumentElement.SelectSingleNode("applications/front")))
						xmlNodeApps.Attributes.Append(xmlDocument.CreateAttribute("produce")).Value = "true";
				if(m_cbOptPrintBack.Checked)
					if(null != (xmlNodeApps=xmlDocument.DocumentElement.SelectSingleNode("applications/back")))
						xmlNodeApps.Attributes.Append(xmlDocument.CreateAttribute("produce")).Value = "true";
				if(m_cbOptMagstripe.Checked)
					if(null != (xmlNodeApps=xmlDocument.DocumentElement.SelectSingleNode("applications/magstripe")))
						xmlNodeApps.Attributes.Append(xmlDocument.CreateAttribute("produce")).Value = "true";
				if(m_cbOptContactChip.Checked)
					if(null != (xmlNodeApps=xmlDocument.DocumentElement.SelectSingleNode("applications/chip")))
						xmlNodeApps.Attributes.Append(xmlDocument.CreateAttribute("produce")).Value = "true";
				if(m_cbOptMifareChip.Checked)
					if(null != (xmlNodeApps=xmlDocument.DocumentElement.SelectSingleNode("applications/mifare")))
						xmlNodeApps.Attributes.Append(xmlDocument.CreateAttribute("produce")).Value = "true";
				if(m_cbOptLegicChip.Checked)
					if(null != (xmlNodeApps=xmlDocument.DocumentElement.SelectSingleNode("applications/legic")))
						xmlNodeApps.Attributes.Append(xmlDocument.CreateAttribute("produce")).Value = "true";
				if(m_cbOptHitagChip.Checked)
					if(null != (xmlNodeApps=xmlDocument.DocumentElement.SelectSingleNode("applications/hitag")))
						xmlNodeApps.Attributes.Append(xmlDocument.CreateAttribute("produce")).Value = "true";
				if(m_cbOptProxifChip.Checked)
					if(null != (xmlNodeApps=xmlDocument.DocumentElement.SelectSingleNode("applications/proxif")))
						xmlNodeApps.Attributes.Append(xmlDocument.CreateAttribute("produce")).Value = "true";
				if(m_cbOptUhfChip.Checked)
					if(null != (xmlNodeApps=xmlDocument.DocumentElement.SelectSingleNode("applications/uhf")))
						xmlNodeApps.Attributes.Append(xmlDocument.CreateAttribute("produce")).Value = "true";
				//
				// Create a managed request
				//
				xmlDocument.DocumentElement.Attributes.Append(xmlDocument.CreateAttribute("managed_mode")).Value = "true";
				//
				// Add input data fields
				//
				XmlNode xmlNodeFields = xmlDocument.ImportNode(m_xmlDocFields.DocumentElement, true);
				// The field template is appended without grid values, unlike a card job, because
				// this request only collects what is read.
				xmlDocument.DocumentElement.AppendChild(xmlNodeFields);
				//
				// Call the service
				//
				string retVal, output;
				IDProductionService psrv = new IDProductionService();

				// Reads go through CardJob; the mode="read" attribute set above is what marks the
				// request as a read.
				int multires = psrv.CardJob(xmlDocument.OuterXml, out retVal, out output);
				if(multires==0)
				{
					//
					// Parse the XML response
					//
					XmlDocument xmlDocument2 = new XmlDocument();
					xmlDocument2.LoadXml(output);
					// If the response has no card/fields node, the grid is left unchanged.
					XmlNode xmlNode = xmlDocument2.SelectSingleNode("card/fields");
					if(null != xmlNode)
					{
						foreach(XmlNode field in xmlNode.ChildNodes)
						{
							XmlNode attrRead=field.Attributes.GetNamedItem("read");
							if(field.Name == "text" && null != attrRead && attrRead.Value == "true")
							{
								string strName, strValue; 
								strName = field.Attributes.GetNamedItem("name").Value;
								strValue = field.InnerText;
								// update the grid
								for(int j=0; j<m_dataGrid.RowCount; j++)
								{
									string strTmp = ((CTextField)m_dataGrid.Rows[j].Cells[0].Value).m_strName; // field name
									if(strTmp.Equals(strName))
									{
										// Each updated cell raises CellValueChanged, which
										// refreshes the card preview.
										m_dataGrid.Rows[j].Cells[1].Value = strValue;
									}
								}
							}
						}
               
					} // if(null != xmlNode)

				}
				else
					DisplayError(multires, retVal);
			}
			catch(Exception ex) 
			{
				MessageBox.Show(ex.Message);
			}
		}
		////////////////////////////////////////////////
		// Controls printing options  
		// @param bAllAppsSelected: [in] Selects all card applications if set to true
		// @param bSelectProdAll: [in] Selects the ""ProduceAll" checkbox
        void ControlCheckedApps(bool bAllAppsSelected, bool bSelectProdAll)
        {
            // Returns at once when called from a CheckedChanged event raised by this method's own
            // changes.
            if(bWithinControlCheckedApps) return;
            bWithinControlCheckedApps = true;

            // True clears every individual option and, when asked, checks Produce All. False means
            // an individual option changed, so Produce All is unchecked.
            if(bAllAppsSelected)
            {
                m_cbOptPrintFront.Checked = false;
                m_cbOptPrintBack.Checked = false;
                m_cbOptMagstripe.Checked = false;
                m_cbOptContactChip.Checked = false;
                m_cbOptMifareChip.Checked = false;
                m_cbOptLegicChip.Checked = false;
                m_cbOptHitagChip.Checked = false;
                m_cbOptProxifChip.Checked = false;
                m_cbOptUhfChip.Checked = false;
                if(bSelectProdAll)
                {
                    m_cbOptProduceAll.Checked = true;
                }
            }
            else 
            {
                m_cbOptProduceAll.Checked = false;
            }
            // Reset only at the end, after every change this call makes has raised its events.
            bWithinControlCheckedApps = false;
        }

		////////////////////////////////////////////////
		// Event handler invoked when the user changes state of the "Print All" checkbox  
        private void m_cbOptProduceAll_CheckedChanged(object sender, System.EventArgs e)
        {
            // Any change of Produce All, checked or unchecked, clears the individual options and
            // leaves Produce All as the user set it.
            ControlCheckedApps(true, false);
        }
		////////////////////////////////////////////////
		// Event handler invoked when the user changes state of one of the printing options checkboxes  
        private void m_cbOptOtherThanAll_CheckedChanged(object sender, System.EventArgs e)
        {
            // Shared by all nine individual options. Any change, including an uncheck, unchecks
            // Produce All.
            ControlCheckedApps(false, false);
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components holds designer-created components; the controls themselves are disposed
			// by base.Dispose.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

#region Windows Form Designer generated code
		/// <summary>
		/// Builds a form controls  
		/// </summary>
		private void InitializeComponent()
		{
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CIDCardXForm));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.m_cbOptProduceAll = new System.Windows.Forms.CheckBox();
            this.m_pbBack = new System.Windows.Forms.PictureBox();
            this.m_pbFront = new System.Windows.Forms.PictureBox();
            this.m_btnReadCard = new System.Windows.Forms.Button();
            this.btnPrinterControl = new System.Windows.Forms.Button();
            this.m_btnCardProduction = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.m_cbOptUhfChip = new System.Windows.Forms.CheckBox();
            this.m_cbOptProxifChip = new System.Windows.Forms.CheckBox();
            this.m_cbOptHitagChip = new System.Windows.Forms.CheckBox();
            this.m_cbOptLegicChip = new System.Windows.Forms.CheckBox();
            this.m_cbOptMifareChip = new System.Windows.Forms.CheckBox();
            this.m_cbOptContactChip = new System.Windows.Forms.CheckBox();
            this.m_cbOptMagstripe = new System.Windows.Forms.CheckBox();
            this.m_cbOptPrintBack = new System.Windows.Forms.CheckBox();
            this.cbCardTypes = new System.Windows.Forms.ComboBox();
            this.m_cbOptPrintFront = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.m_dataGrid = new System.Windows.Forms.DataGridView();
            this.clName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CaptureSignature = new System.Windows.Forms.Button();
            this.CaptureImage = new System.Windows.Forms.Button();
            this.m_pbPhoto = new System.Windows.Forms.PictureBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_pbSignature = new System.Windows.Forms.PictureBox();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbBack)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbFront)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbPhoto)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbSignature)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.m_cbOptProduceAll);
            this.groupBox2.Controls.Add(this.m_pbBack);
            this.groupBox2.Controls.Add(this.m_pbFront);
            this.groupBox2.Controls.Add(this.m_btnReadCard);
            this.groupBox2.Controls.Add(this.btnPrinterControl);
            this.groupBox2.Controls.Add(this.m_btnCardProduction);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.m_cbOptUhfChip);
            this.groupBox2.Controls.Add(this.m_cbOptProxifChip);
            this.groupBox2.Controls.Add(this.m_cbOptHitagChip);
            this.groupBox2.Controls.Add(this.m_cbOptLegicChip);
            this.groupBox2.Controls.Add(this.m_cbOptMifareChip);
            this.groupBox2.Controls.Add(this.m_cbOptContactChip);
            this.groupBox2.Controls.Add(this.m_cbOptMagstripe);
            this.groupBox2.Controls.Add(this.m_cbOptPrintBack);
            this.groupBox2.Controls.Add(this.cbCardTypes);
            this.groupBox2.Controls.Add(this.m_cbOptPrintFront);
            this.groupBox2.Location = new System.Drawing.Point(420, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(453, 479);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "IDPrintX / IDCodeX";
            // 
            // m_cbOptProduceAll
            // 
            this.m_cbOptProduceAll.AutoSize = true;
            this.m_cbOptProduceAll.Location = new System.Drawing.Point(85, 276);
            this.m_cbOptProduceAll.Name = "m_cbOptProduceAll";
            this.m_cbOptProduceAll.Size = new System.Drawing.Size(80, 17);
            this.m_cbOptProduceAll.TabIndex = 19;
            this.m_cbOptProduceAll.Text = "Produce All";
            this.m_cbOptProduceAll.UseVisualStyleBackColor = true;
            this.m_cbOptProduceAll.CheckedChanged += new System.EventHandler(this.m_cbOptProduceAll_CheckedChanged);
            // 
            // m_pbBack
            // 
            this.m_pbBack.Location = new System.Drawing.Point(235, 21);
            this.m_pbBack.Name = "m_pbBack";
            this.m_pbBack.Size = new System.Drawing.Size(200, 200);
            this.m_pbBack.TabIndex = 18;
            this.m_pbBack.TabStop = false;
            // 
            // m_pbFront
            // 
            this.m_pbFront.Location = new System.Drawing.Point(17, 21);
            this.m_pbFront.Name = "m_pbFront";
            this.m_pbFront.Size = new System.Drawing.Size(200, 200);
            this.m_pbFront.TabIndex = 17;
            this.m_pbFront.TabStop = false;
            // 
            // m_btnReadCard
            // 
            this.m_btnReadCard.Location = new System.Drawing.Point(324, 313);
            this.m_btnReadCard.Name = "m_btnReadCard";
            this.m_btnReadCard.Size = new System.Drawing.Size(111, 28);
            this.m_btnReadCard.TabIndex = 16;
            this.m_btnReadCard.Text = "&Read Card";
            this.m_btnReadCard.UseVisualStyleBackColor = true;
            this.m_btnReadCard.Click += new System.EventHandler(this.OnReadCard);
            // 
            // btnPrinterControl
            // 
            this.btnPrinterControl.Location = new System.Drawing.Point(324, 419);
            this.btnPrinterControl.Name = "btnPrinterControl";
            this.btnPrinterControl.Size = new System.Drawing.Size(111, 28);
            this.btnPrinterControl.TabIndex = 15;
            this.btnPrinterControl.Text = "&Printer Control";
            this.btnPrinterControl.UseVisualStyleBackColor = true;
            this.btnPrinterControl.Click += new System.EventHandler(this.btnPrinterControl_Click);
            // 
            // m_btnCardProduction
            // 
            this.m_btnCardProduction.Location = new System.Drawing.Point(324, 276);
            this.m_btnCardProduction.Name = "m_btnCardProduction";
            this.m_btnCardProduction.Size = new System.Drawing.Size(111, 28);
            this.m_btnCardProduction.TabIndex = 14;
            this.m_btnCardProduction.Text = "&Produce Card ";
            this.m_btnCardProduction.UseVisualStyleBackColor = true;
            this.m_btnCardProduction.Click += new System.EventHandler(this.OnCardProduction_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 236);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Card Type:";
            // 
            // m_cbOptUhfChip
            // 
            this.m_cbOptUhfChip.AutoSize = true;
            this.m_cbOptUhfChip.Location = new System.Drawing.Point(85, 452);
            this.m_cbOptUhfChip.Name = "m_cbOptUhfChip";
            this.m_cbOptUhfChip.Size = new System.Drawing.Size(112, 17);
            this.m_cbOptUhfChip.TabIndex = 20;
            this.m_cbOptUhfChip.Text = "Encode UHF Chip";
            this.m_cbOptUhfChip.UseVisualStyleBackColor = true;
            this.m_cbOptUhfChip.CheckedChanged += new System.EventHandler(this.m_cbOptOtherThanAll_CheckedChanged);
            // 
            // m_cbOptProxifChip
            // 
            this.m_cbOptProxifChip.AutoSize = true;
            this.m_cbOptProxifChip.Location = new System.Drawing.Point(85, 433);
            this.m_cbOptProxifChip.Name = "m_cbOptProxifChip";
            this.m_cbOptProxifChip.Size = new System.Drawing.Size(116, 17);
            this.m_cbOptProxifChip.TabIndex = 9;
            this.m_cbOptProxifChip.Text = "Encode Proxif Chip";
            this.m_cbOptProxifChip.UseVisualStyleBackColor = true;
            this.m_cbOptProxifChip.CheckedChanged += new System.EventHandler(this.m_cbOptOtherThanAll_CheckedChanged);
            // 
            // m_cbOptHitagChip
            // 
            this.m_cbOptHitagChip.AutoSize = true;
            this.m_cbOptHitagChip.Location = new System.Drawing.Point(85, 415);
            this.m_cbOptHitagChip.Name = "m_cbOptHitagChip";
            this.m_cbOptHitagChip.Size = new System.Drawing.Size(115, 17);
            this.m_cbOptHitagChip.TabIndex = 8;
            this.m_cbOptHitagChip.Text = "Encode Hitag Chip";
            this.m_cbOptHitagChip.UseVisualStyleBackColor = true;
            this.m_cbOptHitagChip.CheckedChanged += new System.EventHandler(this.m_cbOptOtherThanAll_CheckedChanged);
            // 
            // m_cbOptLegicChip
            // 
            this.m_cbOptLegicChip.AutoSize = true;
            this.m_cbOptLegicChip.Location = new System.Drawing.Point(85, 397);
            this.m_cbOptLegicChip.Name = "m_cbOptLegicChip";
            this.m_cbOptLegicChip.Size = new System.Drawing.Size(116, 17);
            this.m_cbOptLegicChip.TabIndex = 7;
            this.m_cbOptLegicChip.Text = "Encode Legic Chip";
            this.m_cbOptLegicChip.UseVisualStyleBackColor = true;
            this.m_cbOptLegicChip.CheckedChanged += new System.EventHandler(this.m_cbOptOtherThanAll_CheckedChanged);
            // 
            // m_cbOptMifareChip
            // 
            this.m_cbOptMifareChip.AutoSize = true;
            this.m_cbOptMifareChip.Location = new System.Drawing.Point(85, 379);
            this.m_cbOptMifareChip.Name = "m_cbOptMifareChip";
            this.m_cbOptMifareChip.Size = new System.Drawing.Size(119, 17);
            this.m_cbOptMifareChip.TabIndex = 6;
            this.m_cbOptMifareChip.Text = "Encode Mifare Chip";
            this.m_cbOptMifareChip.UseVisualStyleBackColor = true;
            this.m_cbOptMifareChip.CheckedChanged += new System.EventHandler(this.m_cbOptOtherThanAll_CheckedChanged);
            // 
            // m_cbOptContactChip
            // 
            this.m_cbOptContactChip.AutoSize = true;
            this.m_cbOptContactChip.Location = new System.Drawing.Point(85, 361);
            this.m_cbOptContactChip.Name = "m_cbOptContactChip";
            this.m_cbOptContactChip.Size = new System.Drawing.Size(127, 17);
            this.m_cbOptContactChip.TabIndex = 5;
            this.m_cbOptContactChip.Text = "Encode Contact Chip";
            this.m_cbOptContactChip.UseVisualStyleBackColor = true;
            this.m_cbOptContactChip.CheckedChanged += new System.EventHandler(this.m_cbOptOtherThanAll_CheckedChanged);
            // 
            // m_cbOptMagstripe
            // 
            this.m_cbOptMagstripe.AutoSize = true;
            this.m_cbOptMagstripe.Location = new System.Drawing.Point(85, 343);
            this.m_cbOptMagstripe.Name = "m_cbOptMagstripe";
            this.m_cbOptMagstripe.Size = new System.Drawing.Size(112, 17);
            this.m_cbOptMagstripe.TabIndex = 4;
            this.m_cbOptMagstripe.Text = "Encode Magstripe";
            this.m_cbOptMagstripe.UseVisualStyleBackColor = true;
            this.m_cbOptMagstripe.CheckedChanged += new System.EventHandler(this.m_cbOptOtherThanAll_CheckedChanged);
            // 
            // m_cbOptPrintBack
            // 
            this.m_cbOptPrintBack.AutoSize = true;
            this.m_cbOptPrintBack.Location = new System.Drawing.Point(85, 325);
            this.m_cbOptPrintBack.Name = "m_cbOptPrintBack";
            this.m_cbOptPrintBack.Size = new System.Drawing.Size(110, 17);
            this.m_cbOptPrintBack.TabIndex = 3;
            this.m_cbOptPrintBack.Text = "Print Back Layout";
            this.m_cbOptPrintBack.UseVisualStyleBackColor = true;
            this.m_cbOptPrintBack.CheckedChanged += new System.EventHandler(this.m_cbOptOtherThanAll_CheckedChanged);
            // 
            // cbCardTypes
            // 
            this.cbCardTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCardTypes.FormattingEnabled = true;
            this.cbCardTypes.Location = new System.Drawing.Point(85, 233);
            this.cbCardTypes.Name = "cbCardTypes";
            this.cbCardTypes.Size = new System.Drawing.Size(350, 21);
            this.cbCardTypes.TabIndex = 2;
            this.cbCardTypes.SelectedIndexChanged += new System.EventHandler(this.OnSelectCard);
            // 
            // m_cbOptPrintFront
            // 
            this.m_cbOptPrintFront.AutoSize = true;
            this.m_cbOptPrintFront.Location = new System.Drawing.Point(85, 307);
            this.m_cbOptPrintFront.Name = "m_cbOptPrintFront";
            this.m_cbOptPrintFront.Size = new System.Drawing.Size(109, 17);
            this.m_cbOptPrintFront.TabIndex = 1;
            this.m_cbOptPrintFront.Text = "Print Front Layout";
            this.m_cbOptPrintFront.UseVisualStyleBackColor = true;
            this.m_cbOptPrintFront.CheckedChanged += new System.EventHandler(this.m_cbOptOtherThanAll_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.m_dataGrid);
            this.groupBox3.Location = new System.Drawing.Point(12, 265);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(393, 225);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Data Fields";
            // 
            // m_dataGrid
            // 
            this.m_dataGrid.AllowUserToAddRows = false;
            this.m_dataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clName,
            this.clValue});
            this.m_dataGrid.Location = new System.Drawing.Point(16, 23);
            this.m_dataGrid.Name = "m_dataGrid";
            this.m_dataGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.m_dataGrid.Size = new System.Drawing.Size(362, 190);
            this.m_dataGrid.TabIndex = 3;
            this.m_dataGrid.Tag = "";
            this.m_dataGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnDataGridValueChanged);
            // 
            // clName
            // 
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.clName.DefaultCellStyle = dataGridViewCellStyle1;
            this.clName.HeaderText = "Name";
            this.clName.Name = "clName";
            this.clName.ReadOnly = true;
            this.clName.Width = 140;
            // 
            // clValue
            // 
            this.clValue.HeaderText = "Value";
            this.clValue.Name = "clValue";
            this.clValue.Width = 220;
            // 
            // CaptureSignature
            // 
            this.CaptureSignature.Location = new System.Drawing.Point(211, 203);
            this.CaptureSignature.Name = "CaptureSignature";
            this.CaptureSignature.Size = new System.Drawing.Size(117, 26);
            this.CaptureSignature.TabIndex = 2;
            this.CaptureSignature.Text = "Capture& Signature";
            this.CaptureSignature.UseVisualStyleBackColor = true;
            this.CaptureSignature.Click += new System.EventHandler(this.OnCaptureSignature);
            // 
            // CaptureImage
            // 
            this.CaptureImage.Location = new System.Drawing.Point(16, 203);
            this.CaptureImage.Name = "CaptureImage";
            this.CaptureImage.Size = new System.Drawing.Size(127, 26);
            this.CaptureImage.TabIndex = 3;
            this.CaptureImage.Text = "Capture &Image";
            this.CaptureImage.UseVisualStyleBackColor = true;
            this.CaptureImage.Click += new System.EventHandler(this.OnCapturePhoto);
            // 
            // m_pbPhoto
            // 
            this.m_pbPhoto.Location = new System.Drawing.Point(16, 19);
            this.m_pbPhoto.Name = "m_pbPhoto";
            this.m_pbPhoto.Size = new System.Drawing.Size(127, 168);
            this.m_pbPhoto.TabIndex = 9;
            this.m_pbPhoto.TabStop = false;
            this.m_pbPhoto.DoubleClick += new System.EventHandler(this.OnCapturePhoto);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.m_pbSignature);
            this.groupBox1.Controls.Add(this.m_pbPhoto);
            this.groupBox1.Controls.Add(this.CaptureImage);
            this.groupBox1.Controls.Add(this.CaptureSignature);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(393, 247);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "IDCaptureX";
            // 
            // m_pbSignature
            // 
            this.m_pbSignature.Location = new System.Drawing.Point(169, 71);
            this.m_pbSignature.Name = "m_pbSignature";
            this.m_pbSignature.Size = new System.Drawing.Size(197, 71);
            this.m_pbSignature.TabIndex = 10;
            this.m_pbSignature.TabStop = false;
            this.m_pbSignature.DoubleClick += new System.EventHandler(this.OnCaptureSignature);
            // 
            // CIDCardXForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(891, 503);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CIDCardXForm";
            this.Text = "IDCardX";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbBack)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbFront)).EndInit();
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbPhoto)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbSignature)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

    }
}
