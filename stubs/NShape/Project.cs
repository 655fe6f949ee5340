/*
 * Holds the project's repository, shape types and color design, plus an undo/redo history that
 * ExecuteCommand fills after running each command.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SYREDOR.NShape
{
	/// <summary>
	/// Diagram repository, shape types, design and command history
	/// </summary>
	public class Project
	{
		private CachedRepository _repository;

		public Project()
		{
			this.History = new History(this);
		}

		public string Name
		{
			get { return this._repository.Store.ProjectName; }
			set { this._repository.Store.ProjectName = value; }
		}

		public CachedRepository Repository
		{
			get { return this._repository; }
			set { (this._repository = value).Project = this; }
		}

		public ShapeTypeCollection ShapeTypes { get; } = new ShapeTypeCollection();
		public Design Design { get; } = new Design();
		public History History { get; }

		/// <summary>
		/// Executes the command and adds it to the history (undone commands leave it)
		/// </summary>
		public void ExecuteCommand(ICommand command)
		{
			command.Execute(this);
			this.History.Add(command);
		}
	}

	public interface ICommand
	{
		string Description { get; }
		void Execute(Project project);
		void Revert(Project project);
	}

	/// <summary>
	/// Inserts the diagram into the repository; undo deletes it
	/// </summary>
	public class CreateDiagramCommand : ICommand
	{
		private readonly Diagram _diagram;

		public CreateDiagramCommand(Diagram diagram)
		{
			this._diagram = diagram;
		}

		public string Description => $"Создание схемы \"{this._diagram.Name}\"";
		public void Execute(Project project) => project.Repository.Insert(this._diagram);
		public void Revert(Project project) => project.Repository.Delete(this._diagram);
	}

	/// <summary>
	/// Executed commands (to undo) and undone ones (to redo)
	/// </summary>
	public class History
	{
		private readonly Project _project;
		private readonly List<ICommand> _undo = new List<ICommand>();
		private readonly List<ICommand> _redo = new List<ICommand>();

		internal History(Project project)
		{
			this._project = project;
		}

		public event EventHandler Changed;

		public int UndoCommandCount => this._undo.Count;
		public int RedoCommandCount => this._redo.Count;

		public IEnumerable<string> GetUndoDescriptions() => this._undo.Select(c => c.Description).Reverse();
		public IEnumerable<string> GetRedoDescriptions() => this._redo.Select(c => c.Description).Reverse();

		public void Undo() => this.Move(this._undo, this._redo, c => c.Revert(this._project));
		public void Redo() => this.Move(this._redo, this._undo, c => c.Execute(this._project));

		internal void Add(ICommand command)
		{
			this._redo.Clear();
			this.Move(new List<ICommand> { command }, this._undo, c => { });
		}

		private void Move(List<ICommand> from, List<ICommand> to, Action<ICommand> action)
		{
			ICommand command = from[from.Count - 1];
			from.RemoveAt(from.Count - 1);
			action(command);
			to.Add(command);
			this.Changed?.Invoke(this, EventArgs.Empty);
		}
	}
}
