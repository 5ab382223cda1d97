/*
 * Wraps a worksheet's PageSetup COM object, reached by late binding, so that the first page number
 * and header/footer text can be written without a compile-time reference to the spreadsheet type
 * library. The constructor fetches the object once from the worksheet and caches both the object
 * and its runtime type. Every setter then calls InvokeMember by property name on that cached pair.
 * Release and the finalizer share one path that drops the COM reference, and once the object is
 * cleared every setter silently does nothing.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;

namespace XlsReport
{
	/// <summary>
	/// PageSetup の概要の説明です。
	/// </summary>
	internal class	PageSetup
	{
		/// <summary>
		/// Runtime type of the PageSetup object, used as the InvokeMember target for every property
		/// write.
		/// </summary>
		private Type m_typePageSetup;
		private object	m_objPageSetup;

		/// <summary>
		/// Reads the PageSetup property of the given worksheet; the worksheet itself is neither
		/// stored nor released here.
		/// </summary>
		public PageSetup(Type typeWorksheet, object objWorksheet)
		{
			// ActiveSheet.PageSetup
			m_objPageSetup = typeWorksheet.InvokeMember("PageSetup", 
				BindingFlags.GetProperty, null, objWorksheet, null);
			m_typePageSetup = m_objPageSetup.GetType();
		}

		/// <summary>
		/// Calls Release when the object is collected, so the COM reference is dropped even if no
		/// caller releases it explicitly.
		/// </summary>
		~PageSetup()
		{
			Release();
		}

		public void Release()
		{
			if(m_objPageSetup != null)
			{
				// ReleaseComObject returns the remaining reference count, and the field is cleared
				// only when that count reaches zero, so a repeated Release keeps decrementing
				// until then.
				int nR = Marshal.IsComObject(m_objPageSetup) ? Marshal.ReleaseComObject(m_objPageSetup) : 0;
				if(nR <= 0)
					m_objPageSetup = null;
			}
		}

		#region Property

		public int FirstPageNumber
		{
			set
			{
				// Guard repeated in every setter: once Release has cleared the object, writes are
				// ignored instead of throwing.
				if(m_typePageSetup == null || m_objPageSetup == null)
					return;
#pragma warning disable 219
				// InvokeMember expects the new value wrapped in a one-element argument array.
				object[] args = new object[1] { value };
				// Set
				m_typePageSetup.InvokeMember("FirstPageNumber", BindingFlags.SetProperty, null, m_objPageSetup, args);
#pragma warning restore 219
			}
		}

		public string LeftHeader
		{
			set
			{
				if(m_typePageSetup == null || m_objPageSetup == null)
					return;
#pragma warning disable 219
				object[] args = new object[1] { value };
				// Set
				m_typePageSetup.InvokeMember("LeftHeader", BindingFlags.SetProperty, null, m_objPageSetup, args);
#pragma warning restore 219
			}
		}
		public string CenterHeader
		{
			set
			{
				if(m_typePageSetup == null || m_objPageSetup == null)
					return;
#pragma warning disable 219
				object[] args = new object[1] { value };
				// Set
				m_typePageSetup.InvokeMember("CenterHeader", BindingFlags.SetProperty, null, m_objPageSetup, args);
#pragma warning restore 219
			}
		}
		public string RightHeader
		{
			set
			{
				if(m_typePageSetup == null || m_objPageSetup == null)
					return;
#pragma warning disable 219
				object[] args = new object[1] { value };
				// Set
				m_typePageSetup.InvokeMember("RightHeader", BindingFlags.SetProperty, null, m_objPageSetup, args);
#pragma warning restore 219
			}
		}
		public string LeftFooter
		{
			set
			{
				if(m_typePageSetup == null || m_objPageSetup == null)
					return;
#pragma warning disable 219
				object[] args = new object[1] { value };
				// Set
				m_typePageSetup.InvokeMember("LeftFooter", BindingFlags.SetProperty, null, m_objPageSetup, args);
#pragma warning restore 219
			}
		}
		public string CenterFooter
		{
			set
			{
				if(m_typePageSetup == null || m_objPageSetup == null)
					return;
#pragma warning disable 219
				object[] args = new object[1] { value };
				// Set
				m_typePageSetup.InvokeMember("CenterFooter", BindingFlags.SetProperty, null, m_objPageSetup, args);
#pragma warning restore 219
			}
		}
		public string RightFooter
		{
			set
			{
				if(m_typePageSetup == null || m_objPageSetup == null)
					return;
#pragma warning disable 219
				object[] args = new object[1] { value };
				// Set
				m_typePageSetup.InvokeMember("RightFooter", BindingFlags.SetProperty, null, m_objPageSetup, args);
#pragma warning restore 219
			}
		}

		#endregion
	}
}
