using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SYREDOR.NShape;
using SYREDOR.NShape.WinFormsUI;

namespace SYREDOR.MRUNIVERSAL.GraphSchemeEditor
{
	public static class WinFormHelpers
	{
		/// <summary>
		/// Whether the current diagram can be written: open in the editor and not empty. shapes gets
		/// the shapes of the displays' diagrams in order (null for a display without one)
		/// </summary>
		public static bool CheckDiagrams(Display current, List<ShapeCollection> shapes, List<Display> displays, bool showMessage)
		{
			shapes.Clear();
			shapes.AddRange(displays.Select(d => d.Diagram?.Shapes));
			string error = current?.Diagram == null || !displays.Contains(current) ? "Нет открытой схемы."
				: current.Diagram.Shapes.Count == 0 ? $"Схема \"{current.Diagram.Name}\" пуста." : null;
			if (error != null && showMessage)
			{
				MessageBox.Show(error, "Внимание!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			return error == null;
		}
	}
}
