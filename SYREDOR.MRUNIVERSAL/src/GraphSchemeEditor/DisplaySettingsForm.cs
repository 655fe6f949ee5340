using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SYREDOR.NShape.WinFormsUI;

namespace SYREDOR.MRUNIVERSAL.GraphSchemeEditor
{
	/// <summary>
	/// Display settings in a property grid (which shows only this class's own properties)
	/// </summary>
	[TypeDescriptionProvider(typeof(OwnPropertiesProvider))]
	public partial class DisplaySettingsForm : Form
	{
		/// <summary>
		/// The grid edits the form itself. The OwnPropertiesProvider attribute limits it to the
		/// properties declared in this class, so the inherited Form properties never appear.
		/// </summary>
		public DisplaySettingsForm(Form owner)
		{
			this.InitializeComponent();
			this.Owner = owner;
			this._propertyGrid.SelectedObject = this;
		}

		[DisplayName("Сетка")] public bool ShowGrid { get; set; }
		[DisplayName("Цвет сетки")] public Color GridColor { get; set; }
		[DisplayName("Шаг сетки")] public int GridSize { get; set; }
		[DisplayName("Привязка к сетке")] public bool SnapToGrid { get; set; }
		[DisplayName("Расстояние привязки")] public int SnapDistance { get; set; }
		[DisplayName("Лист схемы")] public bool ShowDiagramSheet { get; set; }
		[DisplayName("Масштаб колесом мыши")] public bool MouseWheelZoom { get; set; }
		[DisplayName("Полосы прокрутки")] public bool ShowScrollBars { get; set; }
		[DisplayName("Точки размера")] public ControlPointShape ResizePointShape { get; set; }
		[DisplayName("Точки соединения")] public ControlPointShape ConnectionPointShape { get; set; }
		[DisplayName("Размер точек")] public int ControlPointSize { get; set; }
		[DisplayName("Меню по правой кнопке")] public bool ShowDefaultContextMenu { get; set; }
		[DisplayName("Скрывать недоступные пункты")] public bool HideDeniedMenuItems { get; set; }

		private class OwnPropertiesProvider : TypeDescriptionProvider
		{
			/// <summary>
			/// This delegates to Form's provider rather than this type's. Asking TypeDescriptor for
			/// DisplaySettingsForm here would return this same provider and recurse.
			/// </summary>
			public OwnPropertiesProvider() : base(TypeDescriptor.GetProvider(typeof(Form)))
			{
			}

			public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance) =>
				new OwnProperties(base.GetTypeDescriptor(objectType, instance));

			private class OwnProperties : CustomTypeDescriptor
			{
				public OwnProperties(ICustomTypeDescriptor parent) : base(parent)
				{
				}

				/// <summary>
				/// The call goes through the filtered overload, so both overloads hide the same
				/// properties.
				/// </summary>
				public override PropertyDescriptorCollection GetProperties() => this.GetProperties(null);

				/// <summary>
				/// This keeps only the properties declared directly in DisplaySettingsForm.
				/// Properties inherited from Form or Control carry their declaring type as
				/// ComponentType and are dropped.
				/// </summary>
				public override PropertyDescriptorCollection GetProperties(Attribute[] attributes) => new PropertyDescriptorCollection(
					base.GetProperties(attributes).Cast<PropertyDescriptor>().Where(p => p.ComponentType == typeof(DisplaySettingsForm)).ToArray());
			}
		}
	}
}
