/*
 * Lets a device set its own node caption by raising CustomNodeTextChanged, whose arguments carry
 * the new text in a Text property set once by the constructor.
 */
using System;

namespace SYREDOR.CUSTOM
{
    /// <summary>
    /// Устройство, само задающее подпись своего узла.
    /// </summary>
    public interface ICustomizeNode
    {
        event EventHandler<CustomNodeTextEventArgs> CustomNodeTextChanged;
    }

    public class CustomNodeTextEventArgs : EventArgs
    {
        public CustomNodeTextEventArgs(string text)
        {
            this.Text = text;
        }

        public string Text { get; private set; }
    }
}
