using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace XlsReport.Tests
{
	// Printing through the CUPS PDF queue "PDF" (PDFs land in $HOME/PDF); one class so that the print tests never run in parallel.
	public class PrintTests
	{
		static readonly string PdfDir = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");

		static string Run(string file, string args)
		{
			var psi = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true };
			using (var p = Process.Start(psi))
			{
				string s = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				return s;
			}
		}

		static void WaitQueue()
		{
			for (int i = 0; i < 300 && Run("lpstat", "-W not-completed -o PDF").Trim().Length != 0; i++)
				Thread.Sleep(100);
		}

		// Two page groups: "Sheet1" with two pages (page break at row 2), "Sheet2" with one, on A4 landscape.
		static XlsReport Report()
		{
			var r = new XlsReport();
			r.Start.Create(xlVersion.ver2002);
			r.Page.Begin("Sheet1", "1-2");
			r.Cell("A1").Value = "Alpha";
			r.Cell("A2").Break = true;
			r.Cell("A3").Value = "Beta";
			r.Page.End();
			r.Page.Begin("Sheet2", "1");
			r.Page.Attr.Size(xlOrientation.orLandscape, 100, System.Drawing.Printing.PaperKind.A4);
			r.Cell("A1").Value = "Gamma";
			r.Page.End();
			return r;
		}

		// Prints and returns the words of each page of the one PDF that comes out, where (in points) the first one starts, and the page size.
		static (string text, int x, int y, int width, int height)[] Print(Action<XlsReport> print, xlErrorNo expect = xlErrorNo.errNoError)
		{
			WaitQueue();
			Directory.CreateDirectory(PdfDir);
			foreach (var f in Directory.GetFiles(PdfDir))
				File.Delete(f);
			using (var r = Report())
			{
				print(r);
				Assert.Equal(expect, r.ErrorNo);
			}
			WaitQueue();
			string pdf = null;
			for (int i = 0; i < 100 && pdf == null; i++, Thread.Sleep(100))
				pdf = Directory.GetFiles(PdfDir, "*.pdf").OrderByDescending(File.GetLastWriteTime).FirstOrDefault();
			Assert.NotNull(pdf);
			Assert.Single(Directory.GetFiles(PdfDir, "*.pdf"));
			int pages = int.Parse(Run("pdfinfo", "\"" + pdf + "\"").Split('\n').First(l => l.StartsWith("Pages:")).Substring(6).Trim());
			return Enumerable.Range(1, pages).Select(p =>
			{
				string range = "-f " + p + " -l " + p + " \"" + pdf + "\"";
				var words = Regex.Matches(Run("pdftotext", "-bbox " + range + " -"), "xMin=\"([0-9.]+)\" yMin=\"([0-9.]+)\"[^>]*>([^<]*)<").Cast<Match>().ToArray();
				var size = Regex.Match(Run("pdfinfo", range), "size: +([0-9.]+) x ([0-9.]+)").Groups;
				return (string.Join(" ", words.Select(m => m.Groups[3].Value)), (int)double.Parse(words[0].Groups[1].Value), (int)double.Parse(words[0].Groups[2].Value),
					(int)double.Parse(size[1].Value), (int)double.Parse(size[2].Value));
			}).ToArray();
		}

		[Fact]
		public void DoPrintPrintsEveryPageOfEveryGroup()
		{
			var pages = Print(r => r.Out.DoPrint());
			Assert.Equal(new[] { "Alpha", "Beta", "Gamma" }, pages.Select(p => p.text));
			// each page starts at the same left margin, inside the paper's top-left quarter
			Assert.Single(pages.Select(p => p.x).Distinct());
			Assert.InRange(pages[0].x, 20, 300);
			Assert.InRange(pages[0].y, 20, 400);
		}

		[Fact]
		public void DoPrintWithPageListPrintsTheSelectedGlobalPageInItsSheetsPaper()
		{
			// the page of the second group, in its sheet's paper: A4 landscape
			var page = Assert.Single(Print(r => r.Out.DoPrint("doc", "3")));
			Assert.Equal("Gamma", page.text);
			Assert.InRange(page.width, 838, 845);
			Assert.InRange(page.height, 592, 598);
		}

		[Fact]
		public void PrinterCopiesIsTheJobsCopyCount()
		{
			// cups-pdf writes every copy into the PDF (collated by the pstops filter)
			Assert.Equal(new[] { "Beta", "Beta" }, Print(r => { r.Printer.Copies = 2; r.Out.DoPrint("doc", "2"); }).Select(p => p.text));
		}

		[Fact]
		public void PageListSelectingNothingGivesNoData()
		{
			using (var r = Report())
			{
				r.Out.DoPrint("doc", "4-9");
				Assert.Equal(xlErrorNo.errNoData, r.ErrorNo);
			}
		}

		[Fact]
		public void PrintingWhilePrintingGivesNowPrintAndProgressStopEndsThePrint()
		{
			xlErrorNo inner = xlErrorNo.errNoError;
			var pages = Print(r =>
			{
				r.Option.ProgressDialog = false;
				r.Progress += (s, e) =>
				{
					r.Out.DoPrint();
					inner = r.ErrorNo;
					e.Stop = e.Count == 2;
				};
				r.Out.DoPrint();
			}, xlErrorNo.errPrintStop);
			Assert.Equal(xlErrorNo.errNowPrint, inner);
			Assert.Equal("Alpha", Assert.Single(pages).text);
		}

		[Fact]
		public void SetPrinterSelectsAnInstalledQueueByName()
		{
			using (var r = new XlsReport())
			{
				Assert.True(r.Option.SetPrinter(false, "PDF"));
				Assert.False(r.Option.SetPrinter(false, "NoSuchPrinter"));
			}
		}
	}
}
