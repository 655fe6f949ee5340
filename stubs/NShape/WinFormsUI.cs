/*
 * Gives the scheme editor a diagram display, a property-grid controller, a design color editor and
 * a grid layout dialog; the display, color editor and layout dialog mark the project's repository
 * modified after they change shapes or colors.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace SYREDOR.NShape.WinFormsUI
{
	/// <summary>
	/// Shape of a selected shape's control points (the stand-in does not draw them)
	/// </summary>
	public enum ControlPointShape { Square, Circle, Diamond }

	/// <summary>
	/// Draws the diagram's shapes as named rectangles; a click selects a shape, the right-click menu
	/// adds shapes of the project's types and deletes the selected ones
	/// </summary>
	public class Display : Control
	{
		private Diagram _diagram;
		private Point _clicked;

		public Display()
		{
			this.DoubleBuffered = this.ResizeRedraw = true;
			this.ContextMenuStrip = new ContextMenuStrip();
			this.ContextMenuStrip.Opening += this.OnMenuOpening;
		}

		public event EventHandler ShapesSelected;

		public Project Project { get; set; }

		public Diagram Diagram
		{
			get { return this._diagram; }
			set
			{
				this._diagram = value;
				this.Select(null);
			}
		}

		public ShapeCollection SelectedShapes { get; } = new ShapeCollection();
		public bool ShowGrid { get; set; } = true;
		public Color GridColor { get; set; } = Color.Gainsboro;
		public int GridSize { get; set; } = 20;
		public bool ShowDiagramSheet { get; set; } = true;
		public bool ShowDefaultContextMenu { get; set; } = true;
		public bool HideDeniedMenuItems { get; set; }

		public void Clear() => this.Diagram = null;

		/// <summary>
		/// A press only selects the topmost shape under the pointer. This stub offers no dragging
		/// or resizing, unlike NShape's Display, where shapes are moved with the mouse.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			this._clicked = e.Location;
			this.Select(this._diagram?.Shapes.LastOrDefault(s => s.Bounds.Contains(e.Location)));
		}

		private void Select(Shape shape)
		{
			this.SelectedShapes.Clear();
			if (shape != null) this.SelectedShapes.Add(shape);
			this.Invalidate();
			this.ShapesSelected?.Invoke(this, EventArgs.Empty);
		}

		private void OnMenuOpening(object sender, CancelEventArgs e)
		{
			ToolStripItemCollection items = this.ContextMenuStrip.Items;
			items.Clear();
			e.Cancel = !this.ShowDefaultContextMenu || this._diagram == null;
			if (e.Cancel) return;
			Point at = this._clicked;
			foreach (Type type in this.Project.ShapeTypes)
			{
				string name = type.GetCustomAttribute<DisplayNameAttribute>()?.DisplayName ?? type.Name;
				items.Add("Добавить: " + name, null, (s, a) => this.Change(() =>
				{
					var shape = (Shape)Activator.CreateInstance(type);
					shape.Name = $"{name} {this._diagram.Shapes.Count + 1}";
					shape.X = at.X;
					shape.Y = at.Y;
					this._diagram.Shapes.Add(shape);
					return shape;
				}));
			}
			ToolStripItem delete = items.Add("Удалить", null, (s, a) => this.Change(() =>
			{
				this.SelectedShapes.ToList().ForEach(shape => this._diagram.Shapes.Remove(shape));
				return null;
			}));
			delete.Enabled = this.SelectedShapes.Count > 0;
			delete.Visible = delete.Enabled || !this.HideDeniedMenuItems;
		}

		private void Change(Func<Shape> change)
		{
			this.Select(change());
			this.Project.Repository.IsModified = true;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Design design = this.Project?.Design ?? new Design();
			Graphics g = e.Graphics;
			g.Clear(this.ShowDiagramSheet ? design[Design.BACKGROUND] : SystemColors.AppWorkspace);
			using (var pen = new Pen(this.GridColor))
			{
				for (int i = 0; this.ShowGrid && this.GridSize > 1 && i < Math.Max(this.Width, this.Height); i += this.GridSize)
				{
					g.DrawLine(pen, i, 0, i, this.Height);
					g.DrawLine(pen, 0, i, this.Width, i);
				}
			}
			using (var line = new Pen(design[Design.LINE]))
			using (var text = new SolidBrush(design[Design.LINE]))
			using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
			{
				foreach (Shape shape in this._diagram?.Shapes ?? new ShapeCollection())
				{
					using (var fill = new SolidBrush(design[shape.ColorStyle])) g.FillRectangle(fill, shape.Bounds);
					line.Width = this.SelectedShapes.Contains(shape) ? 3 : 1;
					g.DrawRectangle(line, shape.Bounds);
					g.DrawString(shape.Name, this.Font, text, shape.Bounds, format);
				}
			}
		}
	}

	public class PropertyController
	{
		public PropertyGrid PrimaryPropertyGrid { get; set; }

		/// <param name="pageIndex">0: PrimaryPropertyGrid (the stand-in has no other grid)</param>
		public void SetObject(int pageIndex, object obj)
		{
			this.PrimaryPropertyGrid.SelectedObject = obj;
		}
	}

	/// <summary>
	/// The project design's colors; a double click changes one
	/// </summary>
	public class DesignEditorDialog : Form
	{
		public DesignEditorDialog(Project project)
		{
			this.Text = "Цвета дизайна (двойной щелчок - изменить)";
			this.ShowInTaskbar = false;
			var list = new ListView { Dock = DockStyle.Fill, View = View.List };
			list.Items.AddRange(project.Design.ColorStyles.Select(p => new ListViewItem(p.Key) { BackColor = p.Value }).ToArray());
			list.DoubleClick += (s, e) =>
			{
				ListViewItem item = list.SelectedItems[0];
				using (var dialog = new ColorDialog { Color = item.BackColor })
				{
					if (dialog.ShowDialog(this) != DialogResult.OK) return;
					project.Design.ColorStyles[item.Text] = item.BackColor = dialog.Color;
					project.Repository.IsModified = true;
					this.Owner?.Refresh();
				}
			};
			this.Controls.Add(list);
		}
	}

	/// <summary>
	/// Layout: puts the selected shapes (none selected: all of the diagram) on a grid with spacing
	/// 20, square root of their number columns, from the top left corner of their bounds
	/// </summary>
	public class LayoutDialog : Form
	{
		public LayoutDialog()
		{
			this.Text = "Компоновка";
			this.ClientSize = new Size(200, 40);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			var button = new Button { Text = "Расположить по сетке", Location = new Point(8, 8), Width = 184 };
			button.Click += (s, e) => this.Arrange();
			this.Controls.Add(button);
		}

		public event EventHandler LayoutChanged;

		public Project Project { get; set; }
		public Diagram Diagram { get; set; }
		public ShapeCollection SelectedShapes { get; set; }

		private void Arrange()
		{
			Shape[] shapes = (this.SelectedShapes.Count > 0 ? this.SelectedShapes : this.Diagram.Shapes).ToArray();
			if (shapes.Length == 0) return;
			int columns = (int)Math.Ceiling(Math.Sqrt(shapes.Length));
			int width = shapes.Max(s => s.Width) + 20, height = shapes.Max(s => s.Height) + 20;
			int left = shapes.Min(s => s.X), top = shapes.Min(s => s.Y);
			for (int i = 0; i < shapes.Length; i++)
			{
				shapes[i].X = left + i % columns * width;
				shapes[i].Y = top + i / columns * height;
			}
			this.Project.Repository.IsModified = true;
			this.LayoutChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
