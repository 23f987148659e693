/*
 * Exercises CIDCardXForm end to end against a CIDProductionServiceStub that answers its SOAP calls
 * and logs one Console line per operation. The static constructor captures that output, writes the
 * camera's photo.png and starts a single listener for every test. As a result, the card the stub's
 * printer keeps outlives a test. Each test gets a fresh shown form and reaches its private
 * controls and fields by reflection. A timer dismisses modal windows and collects the message
 * boxes, which must be none, or cleared by the test, when Dispose runs.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IDCardX.Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IDCardX.Tests
{
	////////////////////////////////////////////////
	// Drives CIDCardXForm against the stand-in production service, started once on the URL of
	// this project's App.config, whose camera has a photo and whose signature pad is missing.
	public class CIDCardXFormTests : IDisposable
	{
		/// <summary>
		/// Receives every Console line, including those the stub's listener thread writes, so a
		/// test can assert on the operations the form called.
		/// </summary>
		private static StringWriter m_serviceLog = new StringWriter();
		private CIDCardXForm m_form;
		private Timer m_modalWatch = new Timer();
		private List<string> m_messageBoxes = new List<string>();

		static CIDCardXFormTests()
		{
			// Synchronized because the stub writes from its own background thread.
			Console.SetOut(TextWriter.Synchronized(m_serviceLog));
			using (Bitmap photo = new Bitmap(60, 80))
			using (Graphics g = Graphics.FromImage(photo))
			{
				g.Clear(Color.Brown);
				// The stub's camera answers with the first photo.* file in this folder; no
				// signature.* is written, so its signature pad reports -2.
				photo.Save(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "photo.png"), ImageFormat.Png);
			}
			// The stub listens on this URL's host and port, and IDProductionService reads the same
			// setting, so the form's calls reach it.
			new CIDProductionServiceStub().Start(ConfigurationManager.AppSettings["IDCardX.IDExpertSDK.IDProductionService"]);
		}

		public CIDCardXFormTests()
		{
			// A modal window waits for a click that never comes: this closes a message box, and
			// works the printer control dialog's buttons in their tab order.
			m_modalWatch.Interval = 100;
			// A Windows Forms timer ticks on the UI thread, so it also fires inside the message
			// loop that a modal ShowDialog runs.
			m_modalWatch.Tick += delegate
			{
				// Snapshot with ToArray, since closing a form changes Application.OpenForms while
				// it is enumerated. For a message box, the text comes from a private msgbox_text
				// field when the form has one, else from its title.
				foreach (Form modal in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
				{
					if (modal is CPrinterControlDlg)
						foreach (Button button in modal.Controls.OfType<Button>().OrderBy(b => b.TabIndex))
							button.PerformClick();
					else
						m_messageBoxes.Add(modal.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(modal) as string ?? modal.Text);
					modal.Close();
				}
			};
			m_modalWatch.Start();
			// The timer is already running, so any modal window raised while the form is created
			// and shown is closed too.
			m_form = new CIDCardXForm();
			m_form.Show();
		}

		public void Dispose()
		{
			m_form.Dispose();
			m_modalWatch.Dispose();
			// Runs after the form is gone, so a test that expects message boxes must clear
			// m_messageBoxes itself, as the printer control test does.
			Assert.Empty(m_messageBoxes);
		}

		private T Get<T>(string strName)
		{
			// GetField returns null for a wrong name, so a misspelt field ends in a
			// NullReferenceException here.
			return (T)typeof(CIDCardXForm).GetField(strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_form);
		}

		private DataGridViewCell ValueCell(int nRow)
		{
			// Column 0 holds the field names and column 1 the values; row 1 is "Full Name" in the
			// default card type.
			return Get<DataGridView>("m_dataGrid").Rows[nRow].Cells[1];
		}

		private static byte[] Pixels(PictureBox pb)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				// Comparing BMP bytes compares pixels, so two previews match only when drawn
				// identically.
				pb.Image.Save(ms, ImageFormat.Bmp);
				return ms.ToArray();
			}
		}

		private string ServiceLog()
		{
			string strLog = m_serviceLog.ToString();
			// Clearing lets a test call this once to drop earlier lines, then again to see only
			// what its own action logged.
			m_serviceLog.GetStringBuilder().Clear();
			return strLog;
		}

		private void Produce(string strName)
		{
			// The produced card's fields stay in the stub's printer, and a later read hands them
			// back.
			ValueCell(1).Value = strName;
			Get<Button>("m_btnCardProduction").PerformClick();
		}

		[Fact]
		public void StartSelectsTheDefaultCardTypeAndShowsTheFieldsAndPreviews()
		{
			Assert.Equal("IDCARDX_2_CARD", Get<ComboBox>("cbCardTypes").SelectedItem.ToString());
			Assert.Equal(new[] { "Heading", "Full Name", "ID Number", "Valid Until" },
				Get<DataGridView>("m_dataGrid").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value.ToString()));
			Assert.NotNull(Get<PictureBox>("m_pbPhoto").Image);
			Assert.NotNull(Get<PictureBox>("m_pbFront").Image);
			Assert.NotNull(Get<PictureBox>("m_pbBack").Image);
		}

		[Fact]
		public void SelectingACardTypeShowsItsSidesEnablesItsApplicationsAndChecksProduceAll()
		{
			Get<CheckBox>("m_cbOptMagstripe").Checked = true;

			Get<ComboBox>("cbCardTypes").SelectedIndex = 0;

			Assert.NotNull(Get<PictureBox>("m_pbFront").Image);
			// The stub draws only the sides a card type declares, so this type has no back.
			Assert.Null(Get<PictureBox>("m_pbBack").Image);
			Assert.True(Get<CheckBox>("m_cbOptPrintFront").Enabled);
			Assert.True(Get<CheckBox>("m_cbOptLegicChip").Enabled);
			Assert.False(Get<CheckBox>("m_cbOptPrintBack").Enabled);
			Assert.False(Get<CheckBox>("m_cbOptMagstripe").Enabled);
			Assert.False(Get<CheckBox>("m_cbOptMagstripe").Checked);
			Assert.True(Get<CheckBox>("m_cbOptProduceAll").Checked);
		}

		[Fact]
		public void EditingAValueRedrawsThePreviewAndAnEmptiedValueStillPreviews()
		{
			byte[] before = Pixels(Get<PictureBox>("m_pbFront"));

			ValueCell(1).Value = "Alice Example";
			byte[] edited = Pixels(Get<PictureBox>("m_pbFront"));
			Assert.NotEqual(before, edited);

			// The preview for a cleared value matches the one drawn at start.
			ValueCell(1).Value = null;
			Assert.Equal(before, Pixels(Get<PictureBox>("m_pbFront")));
		}

		[Fact]
		public void CapturingThePhotoPutsItIntoThePreview()
		{
			byte[] before = Pixels(Get<PictureBox>("m_pbFront"));

			// The stub's camera sends photo.png back; the form keeps it as base64, and the stub
			// then draws it onto the front.
			Get<Button>("CaptureImage").PerformClick();

			Assert.NotEqual("", Get<string>("m_strBase64DataPhoto"));
			Assert.NotEqual(before, Pixels(Get<PictureBox>("m_pbFront")));
		}

		[Fact]
		public void CapturingWithNoSignaturePadIsIgnored()
		{
			ServiceLog();

			Get<Button>("CaptureSignature").PerformClick();

			// The -2 raises no message box, as Dispose checks, and leaves the signature data
			// empty.
			Assert.Equal("ImageCapture: -2 signature device not installed" + Environment.NewLine, ServiceLog());
			Assert.Equal("", Get<string>("m_strBase64DataSignature"));
		}

		[Fact]
		public void ProducingSendsTheCheckedApplicationsAndCopiesBackTheFieldsReadWhenEncoding()
		{
			ValueCell(1).Value = null;
			Get<CheckBox>("m_cbOptPrintFront").Checked = true;
			ServiceLog();
			Get<Button>("m_btnCardProduction").PerformClick();
			// With only the front printed, the stub returns the fields without the read mark, so
			// the cleared value is not copied back.
			Assert.Contains("CardJob: 0 card produced: front" + Environment.NewLine, ServiceLog());
			Assert.Null(ValueCell(1).Value);

			Get<CheckBox>("m_cbOptProduceAll").Checked = true;
			Get<Button>("m_btnCardProduction").PerformClick();
			// Produce all sends every application, and any beyond front and back counts as
			// encoding. The stub therefore marks the fields read, and the form copies the empty
			// text back over null.
			Assert.Contains("CardJob: 0 card produced: front back magstripe chip mifare", ServiceLog());
			Assert.Equal("", ValueCell(1).Value);
		}

		[Fact]
		public void ReadingTheCardFillsTheGridWithItsValues()
		{
			Produce("Alice");
			ValueCell(1).Value = "Bob";

			Get<CheckBox>("m_cbOptMagstripe").Checked = true;
			Get<Button>("m_btnReadCard").PerformClick();

			// The read returns the card produced with "Alice", so the grid drops "Bob".
			Assert.Equal("Alice", ValueCell(1).Value);
		}

		[Fact]
		public void ThePrinterControlDialogMovesTheCardThenEjectsItSoAReadLeavesTheGrid()
		{
			Produce("Alice");
			ValueCell(1).Value = "Bob";
			ServiceLog();

			Get<Button>("btnPrinterControl").PerformClick();
			// Each dialog button is one CardJob; the trailing "" comes from the final newline.
			Assert.Equal(new[] { "CardJob: 0 card moved to the contact chip", "CardJob: 0 card moved to the contactless chip", "CardJob: 0 card ejected", "" },
				ServiceLog().Split(new[] { Environment.NewLine }, StringSplitOptions.None));

			Get<CheckBox>("m_cbOptMagstripe").Checked = true;
			Get<Button>("m_btnReadCard").PerformClick();
			// The eject emptied the stub's printer, so the read fails and the grid keeps "Bob".
			Assert.Contains("CardJob: -1 no card in the printer", ServiceLog());
			Assert.Equal("Bob", ValueCell(1).Value);
			string strNoCard = "Error processing the request (returned error code: -1 error text: no card in the printer)";
			Assert.Equal(new[] { strNoCard }, m_messageBoxes);

			// With no card a move fails and says so; with no service its buttons still come back.
			using (CPrinterControlDlg dlg = new CPrinterControlDlg())
			{
				// Shown modeless, so the timer leaves the dialog alone and closes only the message
				// boxes its buttons raise.
				dlg.Show();
				Button move = (Button)dlg.Controls["btnPosContactChip"];
				// The printer is still empty, so this move raises the second message box.
				move.PerformClick();
				FieldInfo url = typeof(IDExpertSDK.IDProductionService).GetField("url", BindingFlags.NonPublic | BindingFlags.Static);
				object saved = url.GetValue(null);
				// IDProductionService copies this static field into each new client's Url, so the
				// next call goes to port 1 instead of the stub. The finally block restores it for
				// later tests.
				url.SetValue(null, "http://127.0.0.1:1/IDProductionService.asmx");
				try { move.PerformClick(); }
				finally { url.SetValue(null, saved); }
				Assert.True(move.Enabled);
			}
			Assert.Equal(3, m_messageBoxes.Count);
			Assert.Equal(strNoCard, m_messageBoxes[1]);
			// Cleared so the check in Dispose passes.
			m_messageBoxes.Clear();
		}

		[Fact]
		public void ProduceAllAndTheSingleApplicationsExcludeEachOther()
		{
			Get<CheckBox>("m_cbOptMagstripe").Checked = true;
			Assert.False(Get<CheckBox>("m_cbOptProduceAll").Checked);

			Get<CheckBox>("m_cbOptProduceAll").Checked = true;
			Assert.False(Get<CheckBox>("m_cbOptMagstripe").Checked);
		}
	}
}
