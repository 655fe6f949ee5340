using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace SYREDOR.NShape
{
	public abstract class Store
	{
		public string ProjectName { get; set; }
		public string DirectoryName { get; set; }
		public string FileExtension { get; set; }

		internal abstract void Save(Project project, IEnumerable<Diagram> diagrams);
	}

	/// <summary>
	/// The project in the XML file ProjectFilePath: project (name, images) - design (color_style: name,
	/// color ARGB) - diagrams (diagram: name, title - shape)
	/// </summary>
	public class XmlStore : Store
	{
		public enum ImageFileLocation { Directory, Embedded }

		public bool LazyLoading { get; set; }

		/// <summary>
		/// Where images go (the stand-in's shapes have none: the value is only written to the file)
		/// </summary>
		public ImageFileLocation ImageLocation { get; set; }

		public string ProjectFilePath => Path.Combine(this.DirectoryName ?? string.Empty, this.ProjectName + this.FileExtension);

		internal override void Save(Project project, IEnumerable<Diagram> diagrams) =>
			new XElement("project", new XAttribute("name", this.ProjectName ?? string.Empty), new XAttribute("images", this.ImageLocation),
				new XElement("design", project.Design.ColorStyles.Select(p => new XElement("color_style",
					new XAttribute("name", p.Key), new XAttribute("color", p.Value.ToArgb().ToString("X8"))))),
				new XElement("diagrams", diagrams.Select(d => new XElement("diagram",
					new XAttribute("name", d.Name), new XAttribute("title", d.Title ?? d.Name), d.Shapes.Select(s => s.ToXml())))))
				.Save(this.ProjectFilePath);

		internal List<Diagram> ReadDiagrams(XmlReader reader, ShapeTypeCollection types)
		{
			if (reader.NodeType != XmlNodeType.Element || reader.Name != "diagrams") throw new XmlException("В файле нет раздела схем (diagrams)");
			var result = new List<Diagram>();
			foreach (XElement element in XElement.Load(reader.ReadSubtree()).Elements("diagram"))
			{
				var diagram = new Diagram((string)element.Attribute("name")) { Title = (string)element.Attribute("title") };
				diagram.Loader = () => element.Elements("shape").Select(s => Shape.FromXml(s, types)).ToList();
				if (!this.LazyLoading) _ = diagram.Shapes;
				result.Add(diagram);
			}
			return result;
		}
	}

	/// <summary>
	/// The project's diagrams in memory; SaveChanges writes them to the store
	/// </summary>
	public class CachedRepository
	{
		private readonly List<Diagram> _diagrams = new List<Diagram>();
		internal Project Project;

		public Store Store { get; set; }

		public bool IsModified { get; set; }

		public event Action<Diagram> DiagramInserted;
		public event Action<Diagram> DiagramDeleted;

		public void Insert(Diagram diagram)
		{
			this._diagrams.Add(diagram);
			this.IsModified = true;
			this.DiagramInserted?.Invoke(diagram);
		}

		/// <summary>
		/// Deletes the diagram; one not in the repository (or null) is skipped
		/// </summary>
		public void Delete(Diagram diagram)
		{
			if (diagram == null || !this._diagrams.Remove(diagram)) return;
			this.IsModified = true;
			this.DiagramDeleted?.Invoke(diagram);
		}

		public void SaveChanges()
		{
			this.Store.Save(this.Project, this._diagrams);
			this.IsModified = false;
		}

		/// <summary>
		/// Diagrams from an XmlStore file, reader on the diagrams element. They join the repository
		/// without DiagramInserted: the reader shows them
		/// </summary>
		public IEnumerable<Diagram> GetDiagramsFromFile(XmlReader reader)
		{
			List<Diagram> diagrams = ((XmlStore)this.Store).ReadDiagrams(reader, this.Project.ShapeTypes);
			this._diagrams.AddRange(diagrams);
			return diagrams;
		}
	}
}
