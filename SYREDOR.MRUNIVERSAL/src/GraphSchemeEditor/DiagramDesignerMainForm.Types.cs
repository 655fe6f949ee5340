#region Using directives

using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Resources;
using System.Windows.Forms;
using System.Xml.Serialization;
using SYREDOR.Framework;
using SYREDOR.Interfaces;
using SYREDOR.NShape;
using SYREDOR.NShape.WinFormsUI;
using SYREDOR.Forms;
using SYREDOR.MRUNIVERSAL.Properties;
#endregion Using directives


namespace SYREDOR.MRUNIVERSAL.GraphSchemeEditor
{
	#region DiagramDesignerMainForm

	public partial class DiagramDesignerMainForm : Form, IFormView, INodeView
	{
		#region Types.RepositoryInfo

		/// <summary>
		/// Identifies a diagram repository by location, project, computer and store type; two
		/// values are equal only when all four strings match by ordinal comparison.
		/// </summary>
		private struct RepositoryInfo : IEquatable<RepositoryInfo>
		{
			#region Empty

			/// <summary>
			/// The static constructor sets every field of Empty to String.Empty, so Empty never
			/// holds null strings, unlike default(RepositoryInfo).
			/// </summary>
			public static readonly RepositoryInfo Empty;

			static RepositoryInfo ( )
			{
				Empty.location = String.Empty;
				Empty.projectName = String.Empty;
				Empty.computerName = String.Empty;
				Empty.typeName = String.Empty;
			}

			#endregion

			#region Constants

			public const string XmlStoreTypeName = "XML";
			#endregion

			#region Fields

			public string projectName;

			public string typeName;

			public string computerName;

			public string location;

			#endregion

			#region Operator ==, !=

			public static bool operator == ( RepositoryInfo a, RepositoryInfo b )
			{
				return a.location == b.location &&
					a.projectName == b.projectName &&
					a.computerName == b.computerName &&
					a.typeName == b.typeName;
			}

			public static bool operator != ( RepositoryInfo a, RepositoryInfo b )
			{
				return !(a == b);
			}

			#endregion

			#region Store

			/// <summary>
			/// Only the XML type is handled; any other typeName fails in debug builds and returns
			/// null, so callers must check the result.
			/// </summary>
			public static Store CreateStore ( RepositoryInfo repositoryInfo )
			{
				Store store = null;
				if (repositoryInfo.typeName == XmlStoreTypeName)
				{
					// The location is a file path: the store takes its directory and extension, so
					// "C:\\d\\proj.xml" gives directory "C:\\d" and extension ".xml".
					store = new XmlStore {
                        DirectoryName = Path.GetDirectoryName(repositoryInfo.location),
                        FileExtension = Path.GetExtension(repositoryInfo.location),
                        LazyLoading = true
                    };
				}
				else
				{
					Debug.Fail(String.Format("Unsupported {0} value '{1}'", typeof(RepositoryInfo).Name, repositoryInfo));
				}
				return store;
			}

			#endregion

			#region Object

			/// <summary>
			/// Indicates whether this instance and a specified object are equal.
			/// </summary>
			/// <param name="obj">Another object to compare to.</param>
			/// <returns>
			/// True if <paramref name="obj"/> and this instance are the same type and represent the same value; 
			/// otherwise, false.
			/// </returns>
			public override bool Equals ( object obj )
			{
				return obj is RepositoryInfo && ((RepositoryInfo) obj) == this;
			}

			#endregion

			#region GetHashCode

			/// <summary>
			/// Returns the hash code for this instance.
			/// </summary>
			/// <returns>
			/// A 32-bit signed integer that is the hash code for this instance.
			/// </returns>
			public override int GetHashCode ( )
			{
				// Null fields are skipped and the rest are XORed into the base hash, so two fields
				// swapping the same values yield the same hash.
				Int32 hashCode = base.GetHashCode();
				if (location != null) hashCode ^= location.GetHashCode();
				if (projectName != null) hashCode ^= projectName.GetHashCode();
				if (computerName != null) hashCode ^= computerName.GetHashCode();
				if (typeName != null) hashCode ^= typeName.GetHashCode();
				return hashCode;
			}

			#endregion

			#region IEquatable<RepositoryInfo> Members

			public bool Equals ( RepositoryInfo other )
			{
				return other == this;
			}

			#endregion
		}
		#endregion

		/// <summary>
		/// Tab page that owns the Display it hosts and disposes it when the display is replaced or
		/// the page is disposed.
		/// </summary>
		public class DisplayTabPage : TabPage
		{
			#region Fields

			private Display _tabDisplay;

			#endregion

			#region Properties

			public Display Display
			{
				get
				{
					return _tabDisplay;
				}
				set
				{
					// Assigning the display it already holds is a no-op for disposal; any other
					// value clears and disposes the old display first.
					if (_tabDisplay != null && !ReferenceEquals(_tabDisplay, value))
					{
						Controls.Remove(_tabDisplay);
						_tabDisplay.Clear();
						_tabDisplay.Dispose();
						_tabDisplay = null;
					}
					_tabDisplay = value;
					if (_tabDisplay != null)
					{
						Controls.Add(_tabDisplay);
					}
				}
			}
			#endregion
            #region Construction and destruction

			public DisplayTabPage ( )
			{
			}

			/// <summary>
			/// Initializes a new instance of the System.Windows.Forms.TabPage class with
			/// the specified text for the tab.
			/// </summary>
			/// <param name="text">The display text for the tab page. </param>
			public DisplayTabPage ( String text )
				: base(text)
			{
			}

			#endregion
			#region Dispose

			protected override void Dispose ( Boolean disposing )
			{
				if (disposing)
				{
					// Routing through the setter removes and disposes the hosted display before
					// the base page disposes its controls.
					Display = null;
				}
				base.Dispose(disposing);
			}
			#endregion
		}
	}
	#endregion
}
