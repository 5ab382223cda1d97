/*
 * Checks that calling Out.File before any start call sets errStartOut as ErrorNo, raises it
 * through the Error event, and sets the matching resource message.
 */
using Xunit;

namespace XlsReport.Tests
{
	public class BuildTests
	{
		[Fact]
		public void OutFileBeforeStartGivesStartOutWithResourceMessage()
		{
			var report = new XlsReport();
			xlErrorNo raised = xlErrorNo.errNoError;
			report.Error += (s, e) => raised = e.ErrorNo;
			report.Out.File("out.xls");
			Assert.Equal(xlErrorNo.errStartOut, report.ErrorNo);
			Assert.Equal(xlErrorNo.errStartOut, raised);
			Assert.Equal("StartOutが呼ばれていません。", report.ErrorMessage);
		}
	}
}
