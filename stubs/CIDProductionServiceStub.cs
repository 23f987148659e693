////////////////////////////////////////////////
// A plain stand-in for the ID production service, the SOAP server that drives card printers,
// chip encoders, cameras and signature pads, which can't be had here. It answers the six
// operations that IDCardX calls over SOAP on HTTP: card types and fields from the data files
// beside it, previews drawn from the request, jobs on the one card that its printer keeps, and
// a camera and signature pad that read an image file named after their type (photo.*,
// signature.*) from its own folder. It prints one line for each operation that it answers.
////////////////////////////////////////////////
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace IDCardX.Stubs
{
	public class CIDProductionServiceStub
	{
		private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
		private const string ServiceNamespace = "http://tempuri.org/";
		private HttpListener m_listener = new HttpListener();
		private string m_strFolder = AppDomain.CurrentDomain.BaseDirectory;
		// The text fields of the card in the printer, null when there is none
		private XmlElement m_cardInPrinter = null;

		////////////////////////////////////////////////
		// Listens at the URL on the command line, else at the one in its settings
		public static void Main(string[] args)
		{
			string strUrl = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["IDCardX.IDExpertSDK.IDProductionService"];
			new CIDProductionServiceStub().Start(strUrl);
			Console.WriteLine("Stand-in production service listening at " + strUrl);
			Thread.Sleep(Timeout.Infinite);
		}

		////////////////////////////////////////////////
		// Starts answering requests to the URL's host and port on a background thread
		public void Start(string strUrl)
		{
			m_listener.Prefixes.Add(new Uri(strUrl).GetLeftPart(UriPartial.Authority) + "/");
			m_listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		private void Serve()
		{
			while (true)
			{
				HttpListenerContext context = m_listener.GetContext();
				XmlDocument request = new XmlDocument();
				request.Load(context.Request.InputStream);
				XmlElement call = (XmlElement)request.DocumentElement["Body", SoapNamespace].FirstChild;
				string strText, strData;
				int result;
				try
				{
					result = Answer(call.LocalName, call["input", ServiceNamespace].InnerText, out strText, out strData);
				}
				catch (Exception ex)
				{
					result = -1;
					strText = ex.Message;
					strData = "";
				}
				Console.WriteLine(call.LocalName + ": " + result + " " + strText);

				context.Response.ContentType = "text/xml; charset=utf-8";
				XmlWriterSettings settings = new XmlWriterSettings();
				settings.Encoding = new UTF8Encoding(false);
				using (XmlWriter writer = XmlWriter.Create(context.Response.OutputStream, settings))
				{
					writer.WriteStartElement("soap", "Envelope", SoapNamespace);
					writer.WriteStartElement("soap", "Body", SoapNamespace);
					writer.WriteStartElement(call.LocalName + "Response", ServiceNamespace);
					writer.WriteElementString(call.LocalName + "Result", ServiceNamespace, result.ToString());
					writer.WriteElementString("ResultText", ServiceNamespace, strText);
					writer.WriteElementString("ResultData", ServiceNamespace, strData);
					writer.WriteEndDocument();
				}
				context.Response.Close();
			}
		}

		////////////////////////////////////////////////
		// Carries out one operation
		// @Return: 0 when done, -2 when the device is not installed, -1 on an error
		private int Answer(string strOperation, string strInput, out string strText, out string strData)
		{
			strText = "";
			strData = "";
			if (strOperation == "Cards" || strOperation == "Fields")
			{
				strData = File.ReadAllText(Path.Combine(m_strFolder, strOperation.ToLower() + ".xml"));
				return 0;
			}
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(strInput);
			if (strOperation == "CardPreview")
				return CardPreview(doc.DocumentElement, out strData);
			if (strOperation == "CardJob")
				return CardJob(doc.DocumentElement, out strText, out strData);
			return ImagePreviewOrCapture(doc.DocumentElement, strOperation == "ImageCapture", out strText, out strData);
		}

		////////////////////////////////////////////////
		// Draws the sides of the card within the maximum size
		private int CardPreview(XmlElement cardType, out string strData)
		{
			XmlElement preview = cardType["preview"];
			int maxWidth = int.Parse(preview.GetAttribute("max_width"));
			int maxHeight = int.Parse(preview.GetAttribute("max_height"));
			// An ID-1 card is 86 by 54 mm
			Size size = maxWidth * 54 / 86 <= maxHeight ? new Size(maxWidth, maxWidth * 54 / 86) : new Size(maxHeight * 86 / 54, maxHeight);
			// Each side that the card type declares is drawn; the other stays empty
			foreach (string strSide in new string[] { "front", "back" })
			{
				if (cardType.SelectSingleNode("applications/" + strSide) == null)
					continue;
				using (Bitmap card = new Bitmap(size.Width, size.Height))
				using (Graphics g = Graphics.FromImage(card))
				using (Font font = new Font(FontFamily.GenericSansSerif, size.Height / 14f))
				{
					g.Clear(Color.White);
					g.DrawString(cardType.GetAttribute("name"), font, Brushes.DarkBlue, 2, 2);
					if (strSide == "front")
					{
						XmlElement fields = cardType["fields"];
						DrawImage(g, fields["photo"], new Rectangle(4, size.Height / 5, size.Width / 4, size.Height / 2));
						DrawImage(g, fields["signature"], new Rectangle(4, size.Height * 3 / 4, size.Width / 3, size.Height / 5));
						float y = size.Height / 5;
						foreach (XmlElement text in fields.SelectNodes("text"))
						{
							g.DrawString(text.InnerText, font, Brushes.Black, size.Width * 2 / 7, y);
							y += font.GetHeight(g);
						}
					}
					preview.SetAttribute(strSide + "_data", Encode(card, preview.GetAttribute("format")));
				}
			}
			strData = "<card>" + preview.OuterXml + "</card>";
			return 0;
		}

		private static void DrawImage(Graphics g, XmlElement image, Rectangle bounds)
		{
			if (image == null || image.InnerText == "")
				return;
			using (Image decoded = Image.FromStream(new MemoryStream(Convert.FromBase64String(image.InnerText))))
				g.DrawImage(decoded, bounds);
		}

		////////////////////////////////////////////////
		// Produces a card, reads the card in the printer, or moves or ejects it
		private int CardJob(XmlElement root, out string strText, out string strData)
		{
			XmlElement cardType = root.Name == "card_job" ? root["card_type"] : root;
			XmlElement applications = cardType["applications"];
			strData = "";
			// Moving, ejecting and reading need a card in the printer
			if (applications.GetAttribute("mode") != "" && m_cardInPrinter == null)
			{
				strText = "no card in the printer";
				return -1;
			}
			if (applications.GetAttribute("mode") == "printer_control")
			{
				if (applications.GetAttribute("eject") == "true")
				{
					m_cardInPrinter = null;
					strText = "card ejected";
				}
				else
					strText = "card moved to the " + (applications["chip"] != null ? "contact" : "contactless") + " chip";
				return 0;
			}
			if (applications.GetAttribute("mode") == "read")
			{
				strText = "card read";
				strData = "<card>" + MarkRead(m_cardInPrinter).OuterXml + "</card>";
				return 0;
			}
			List<string> produced = new List<string>();
			foreach (XmlElement application in applications.ChildNodes)
				if (applications.GetAttribute("produce") == "true" || application.GetAttribute("produce") == "true")
					produced.Add(application.Name);
			// The printer keeps the card's text values, without photo and signature
			m_cardInPrinter = (XmlElement)cardType["fields"].CloneNode(true);
			foreach (XmlNode image in m_cardInPrinter.SelectNodes("photo|signature"))
				m_cardInPrinter.RemoveChild(image);
			bool bEncoded = produced.Exists(strApp => strApp != "front" && strApp != "back");
			strText = "card produced: " + string.Join(" ", produced.ToArray());
			strData = "<card>" + (bEncoded ? MarkRead(m_cardInPrinter) : m_cardInPrinter).OuterXml + "</card>";
			return 0;
		}

		private static XmlElement MarkRead(XmlElement fields)
		{
			XmlElement read = (XmlElement)fields.CloneNode(true);
			foreach (XmlElement text in read.SelectNodes("text"))
				text.SetAttribute("read", "true");
			return read;
		}

		////////////////////////////////////////////////
		// Answers the camera's or signature pad's image, or -2 when there is no image file for it
		private int ImagePreviewOrCapture(XmlElement image, bool bCapture, out string strText, out string strData)
		{
			string strType = image.GetAttribute("type");
			string[] files = Directory.GetFiles(m_strFolder, strType + ".*");
			strData = "";
			if (files.Length == 0)
			{
				strText = strType + " device not installed";
				return -2;
			}
			using (Image picture = Image.FromFile(files[0]))
				image["preview"].SetAttribute("data", Encode(picture, image.GetAttribute("format")));
			if (bCapture)
				image["result"].SetAttribute("data", image["preview"].GetAttribute("data"));
			strText = strType + (bCapture ? " captured" : " previewed");
			strData = image.OuterXml;
			return 0;
		}

		private static string Encode(Image image, string strFormat)
		{
			ImageFormat format = strFormat == "png" ? ImageFormat.Png : strFormat == "bmp" ? ImageFormat.Bmp : ImageFormat.Jpeg;
			using (MemoryStream stream = new MemoryStream())
			{
				image.Save(stream, format);
				return Convert.ToBase64String(stream.ToArray());
			}
		}
	}
}
