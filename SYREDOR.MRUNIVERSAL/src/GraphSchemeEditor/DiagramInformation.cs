using System;
using System.Collections.Generic;
using System.Linq;
using SYREDOR.NShape;

namespace SYREDOR.MRUNIVERSAL.GraphSchemeEditor
{
	/// <summary>
	/// The diagram's shapes that take device signals, and the layout of their ElementsGE inputs
	/// </summary>
	public class DiagramInformation
	{
		/// <summary>
		/// All texts: their analog signals
		/// </summary>
		public List<TextCompositeBase> TextCompositeBase { get; } = new List<TextCompositeBase>();

		/// <summary>
		/// Texts with a list: their discrete signals
		/// </summary>
		public List<TextCompositeBase> TextCompositeBaseWithList { get; } = new List<TextCompositeBase>();

		public List<ListBase> ListBase { get; } = new List<ListBase>();

		public List<DynamicPictureBase> DynamicPictureBase { get; } = new List<DynamicPictureBase>();

		/// <summary>
		/// One entry per shape with discrete inputs in write order (texts with a list, lists,
		/// pictures): type, name, X, Y, first input, input count, unused inputs before them. A
		/// shape takes whole pairs of inputs: an odd count gets one unused input before it.
		/// </summary>
		public List<Tuple<string, string, int, int, int, int, int>> DataList { get; } = new List<Tuple<string, string, int, int, int, int, int>>();

		public void GetInfo(IEnumerable<Shape> shapes)
		{
			List<Shape> all = shapes.ToList();
			this.TextCompositeBase.AddRange(all.OfType<TextCompositeBase>());
			this.TextCompositeBaseWithList.AddRange(this.TextCompositeBase.Where(t => t.WithList));
			this.ListBase.AddRange(all.OfType<ListBase>());
			this.DynamicPictureBase.AddRange(all.OfType<DynamicPictureBase>());
			int input = 0;
			foreach (Shape shape in this.TextCompositeBaseWithList.Concat<Shape>(this.ListBase).Concat(this.DynamicPictureBase))
			{
				int count = (shape as ListBase)?.BitCount ?? 2;
				int gap = count % 2;
				this.DataList.Add(Tuple.Create(shape.GetType().Name, shape.Name, shape.X, shape.Y, input + gap, count, gap));
				input += gap + count;
			}
		}
	}
}
