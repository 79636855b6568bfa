// Stand-in for MetroFramework.Components (the outside MetroFramework library is not served by NuGet):
// the style manager keeps its owner and style; the tool tip is a plain ToolTip keeping its Metro settings.
using System.ComponentModel;
using System.Windows.Forms;

namespace MetroFramework.Components
{
    public class MetroStyleManager : Component, ISupportInitialize
    {
        public MetroStyleManager(IContainer container)
        {
            container?.Add(this);
        }

        public ContainerControl Owner { get; set; }
        public MetroColorStyle Style { get; set; }

        public void BeginInit() { }

        public void EndInit() { }
    }

    public class MetroToolTip : ToolTip
    {
        public MetroColorStyle Style { get; set; }
        public MetroStyleManager StyleManager { get; set; }
        public MetroThemeStyle Theme { get; set; }
    }
}
