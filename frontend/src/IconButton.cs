using System.Windows.Controls;

namespace frontend
{
    /// <summary>A small flat button showing an icon glyph (a close cross unless given other content).</summary>
    public class IconButton : Button
    {
        public IconButton()
        {
            Content = "\u2715";
            Padding = new System.Windows.Thickness(4, 0, 4, 0);
        }
    }
}
