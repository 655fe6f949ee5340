// Stand-in for the NShape diagram library: not the library and not a retelling of it, only what
// the scheme editor (DiagramDesignerMainForm) calls, written from those calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;

namespace SYREDOR.NShape
{
	/// <summary>
	/// In the file: a shape element, attribute type (the type name) and one attribute per public
	/// property with a public setter (string[] joined with "|")
	/// </summary>
	public abstract class Shape
	{
		[DisplayName("Имя")] public string Name { get; set; } = string.Empty;
		public int X { get; set; }
		public int Y { get; set; }
		[DisplayName("Ширина")] public int Width { get; set; } = 120;
		[DisplayName("Высота")] public int Height { get; set; } = 40;

		[DisplayName("Цвет заливки")] public string ColorStyle { get; set; } = Design.FILL;

		[Browsable(false)] public Rectangle Bounds => new Rectangle(this.X, this.Y, this.Width, this.Height);

		internal XElement ToXml() => new XElement("shape", new XAttribute("type", this.GetType().Name),
			Persisted(this.GetType()).Select(p => new XAttribute(p.Name, p.GetValue(this) is string[] array ? string.Join("|", array)
				: TypeDescriptor.GetConverter(p.PropertyType).ConvertToInvariantString(p.GetValue(this)) ?? string.Empty)));

		internal static Shape FromXml(XElement element, ShapeTypeCollection types)
		{
			string typeName = (string)element.Attribute("type");
			Type type = types[typeName] ?? throw new XmlException($"Неизвестный тип фигуры \"{typeName}\"");
			var shape = (Shape)Activator.CreateInstance(type);
			foreach (PropertyInfo p in Persisted(type).Where(p => element.Attribute(p.Name) != null))
			{
				string text = (string)element.Attribute(p.Name);
				p.SetValue(shape, p.PropertyType == typeof(string[]) ? text.Split('|') : TypeDescriptor.GetConverter(p.PropertyType).ConvertFromInvariantString(text));
			}
			return shape;
		}

		private static IEnumerable<PropertyInfo> Persisted(Type type) =>
			type.GetProperties().Where(p => p.GetSetMethod() != null && p.GetIndexParameters().Length == 0);
	}

	public class ShapeCollection : Collection<Shape>
	{
	}

	/// <summary>
	/// The project's shape types: a file's shapes are made by type name
	/// </summary>
	public class ShapeTypeCollection : Collection<Type>
	{
		public Type this[string name] => this.FirstOrDefault(t => t.Name == name);
	}

	public class Diagram
	{
		private readonly ShapeCollection _shapes = new ShapeCollection();

		/// <summary>
		/// Reads the shapes on first access (XmlStore lazy loading)
		/// </summary>
		internal Func<IEnumerable<Shape>> Loader;

		public Diagram(string name)
		{
			this.Name = name;
			this.Title = name;
		}

		[DisplayName("Имя")] public string Name { get; set; }

		[DisplayName("Заголовок")] public string Title { get; set; }

		[Browsable(false)]
		public ShapeCollection Shapes
		{
			get
			{
				Func<IEnumerable<Shape>> loader = this.Loader;
				this.Loader = null;
				loader?.Invoke().ToList().ForEach(this._shapes.Add);
				return this._shapes;
			}
		}
	}

	/// <summary>
	/// The project's design: named colors the diagrams are drawn with
	/// </summary>
	public class Design
	{
		public const string BACKGROUND = "Background";
		public const string FILL = "Fill";
		public const string LINE = "Line";

		public Dictionary<string, Color> ColorStyles { get; } =
			new Dictionary<string, Color> { [BACKGROUND] = Color.White, [FILL] = Color.LightYellow, [LINE] = Color.Black };

		public Color this[string name] => this.ColorStyles.TryGetValue(name ?? FILL, out Color color) ? color : this.ColorStyles[FILL];
	}
}
