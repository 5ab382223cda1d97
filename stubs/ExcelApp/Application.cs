// Stand-in for Excel automation ("Excel.Application"): the application, its workbooks and styles.
// Excel cannot be had here; XlsReportNet20.cs drives this class by late binding (InvokeMember), and
// the workbook work is done on .xls (BIFF8) files through NPOI. Only the members the wrapper invokes
// are present, in the shapes Mono's binder needs (exact names and argument counts), each returning what
// Excel's own returns (nothing where Excel's returns nothing).
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace ExcelApp
{
	/// <summary>
	/// Excel.Application (Interaction.CreateObject がこの ProgId で見つける)
	/// </summary>
	[ProgId("Excel.Application")]
	public class Application
	{
		Workbooks m_Workbooks = new Workbooks();

		public Workbooks Workbooks { get { return m_Workbooks; } }
		// 確認メッセージは出さないので、値は保持するだけ
		public bool DisplayAlerts { get; set; }

		public void Quit()
		{
			m_Workbooks.Close();
		}
	}

	public class Workbooks
	{
		List<Workbook> m_alBook = new List<Workbook>();

		// 新規ブック (シート "Sheet1" が１枚)
		public Workbook Add()
		{
			HSSFWorkbook book = new HSSFWorkbook();
			book.CreateSheet("Sheet1");
			return Added(new Workbook(this, book));
		}

		public Workbook Open(object Filename)
		{
			using(FileStream fs = File.OpenRead((string)Filename))
				return Added(new Workbook(this, new HSSFWorkbook(fs)));
		}

		// 開いているブックを全て閉じる (保存はしない)
		public void Close()
		{
			while(m_alBook.Count > 0)
				m_alBook[0].Close(false);
		}

		Workbook Added(Workbook wb)
		{
			m_alBook.Add(wb);
			return wb;
		}

		internal void Remove(Workbook wb)
		{
			m_alBook.Remove(wb);
		}
	}

	public class Workbook
	{
		Workbooks m_Owner;
		internal HSSFWorkbook m_Book;
		Sheets m_Sheets;
		Styles m_Styles;

		internal Workbook(Workbooks owner, HSSFWorkbook book)
		{
			m_Owner = owner;
			m_Book = book;
			m_Sheets = new Sheets(this);
			m_Styles = new Styles(this);
		}

		public Sheets Sheets { get { return m_Sheets; } }
		public Styles Styles { get { return m_Styles; } }

		// FileFormat は -4143(xlWorkbookNormal) か 39(xlExcel7)。NPOI は BIFF8 しか書けないので、どちらも BIFF8 で書く
		// Excel と同じく、数式はその計算結果と共に書く
		public void SaveAs(object Filename, object FileFormat)
		{
			m_Sheets.SaveShapes();
			HSSFFormulaEvaluator eval = new HSSFFormulaEvaluator(m_Book);
			foreach(ISheet sheet in m_Book)
				foreach(IRow row in sheet)
					foreach(ICell cell in row)
						if(cell.CellType == CellType.Formula)
						{
							try { eval.EvaluateFormulaCell(cell); }
							catch(System.Exception) { }		// NPOI が計算できない数式(未対応の関数など)は結果を書かない
						}
			using(FileStream fs = File.Create((string)Filename))
				m_Book.Write(fs);
		}

		// 呼び出し元は常に SaveChanges=false で閉じる (変更は捨てる)
		public void Close(object SaveChanges)
		{
			m_Owner.Remove(this);
			m_Book.Close();
		}
	}

	public class Styles
	{
		Workbook m_Workbook;

		internal Styles(Workbook wb)
		{
			m_Workbook = wb;
		}

		// 他のブックのスタイルを取り込む: 標準スタイルのフォント(フォント0、ブックの既定フォントで列幅の基準)を写す。
		// 各セルの書式はシートのコピーが持ち込む
		public bool Merge(object Workbook)
		{
			HSSFWorkbook src = ((Workbook)Workbook).m_Book;
			m_Workbook.m_Book.GetFontAt(0).CloneStyleFrom(src.GetFontAt(0));
			return true;
		}
	}
}
