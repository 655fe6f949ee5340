using System;
using System.ComponentModel;
using SYREDOR.NShape.WinFormsUI;

namespace SYREDOR.NShape
{
	/// <summary>
	/// A shape with two discrete signals, each a base (CommandsList.Bases) and a signal in it
	/// </summary>
	public abstract class TwoSignalsBase : Shape
	{
		[Category("Сигналы"), DisplayName("База 1")]
		public string BaseFirst { get; set; } = CommandsList.Bases[0];

		[Category("Сигналы"), DisplayName("Сигнал 1")]
		public string DiscretFirst { get; set; } = "НЕТ";

		[Category("Сигналы"), DisplayName("База 2")]
		public string BaseSecond { get; set; } = CommandsList.Bases[0];

		[Category("Сигналы"), DisplayName("Сигнал 2")]
		public string DiscretSecond { get; set; } = "НЕТ";
	}

	/// <summary>
	/// Text with an analog value; with a list, two discrete signals choose the text
	/// </summary>
	[DisplayName("Текст")]
	public class TextCompositeBase : TwoSignalsBase
	{
		[Category("Сигналы"), DisplayName("Аналоговый сигнал")]
		public string AnalogSignal { get; set; } = "НЕТ";

		[Category("Сигналы"), DisplayName("Текст из списка")]
		public bool WithList { get; set; }
	}

	[DisplayName("Картинка")]
	public class DynamicPictureBase : TwoSignalsBase
	{
	}

	/// <summary>
	/// List: the line is chosen by the code of BitCount discrete signals, each a base and a signal
	/// </summary>
	[DisplayName("Список")]
	public class ListBase : Shape
	{
		[Category("Сигналы"), DisplayName("Базы")]
		public string[] Bases { get; set; } = { CommandsList.Bases[0] };

		[Category("Сигналы"), DisplayName("Сигналы")]
		public string[] Signals { get; set; } = { "НЕТ" };

		/// <summary>
		/// Signals with bases: the shorter of the two lists
		/// </summary>
		[Browsable(false)]
		public int BitCount => Math.Min(this.Bases.Length, this.Signals.Length);
	}
}
