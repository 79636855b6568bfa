using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.Operation;
using DocDrive_Windows.Properties;
using DocDrive_Windows.UI.Main.Bookshelf;
using MetroFramework;
using MetroFramework.Components;
using MetroFramework.Forms;

namespace DocDrive_Windows.Utils
{
    public class ControlsUtils
    {
        public static ColorRet GetBarColor(BookShelfResponse bookShelfresp)
        {

            ColorRet colorRet = new ColorRet();
            colorRet.color = Color.Blue;
            colorRet.colorStyle = MetroColorStyle.Blue;
            colorRet.colorTitleBar = MetroColorStyle.Blue;
            colorRet.colorTextboxBorder = MetroColorStyle.Blue;


            int r = -1;
            int g = -1;
            int b = -1;

            if (bookShelfresp != null)
            {
                r = (int)(bookShelfresp.param?.shelf?.barcolor[0] * 255 ?? 0);
                g = (int)(bookShelfresp.param?.shelf?.barcolor[1] * 255 ?? 0);
                b = (int)(bookShelfresp.param?.shelf?.barcolor[2] * 255 ?? 0);
            }

            if (r >= 0 && g >= 0 && b >= 0)
            {
                colorRet = GetColorRet(r, g, b);
            }

            return colorRet;
        }
        private static ColorRet GetColorRet(int r, int g, int b)
        {

            ColorRet colorRet = new ColorRet();
            colorRet.color = MetroColors.Blue;
            colorRet.colorStyle = MetroColorStyle.Blue;
            colorRet.colorTitleBar = MetroColorStyle.Blue;
            colorRet.colorTextboxBorder = MetroColorStyle.Blue;

            if (r == 0 && g == 0 && b == 0)
            {
                colorRet.colorTitleBar = MetroColorStyle.Black;
            }
            else if (r == 255 && g == 255 && b == 255)
            {
                colorRet.colorTitleBar = MetroColorStyle.White;
            }
            else if (r == 0 && g == 121 && b == 255)
            {
                colorRet.colorTitleBar = MetroColorStyle.Blue;
            }
            else if (r == 255 && g == 59 && b == 48)
            {
                colorRet.colorTitleBar = MetroColorStyle.Red;
            }
            else if (r == 255 && g == 148 && b == 0)
            {
                colorRet.colorTitleBar = MetroColorStyle.Orange;
            }
            else if (r == 78 && g == 217 && b == 100)
            {
                colorRet.colorTitleBar = MetroColorStyle.Green;
            }

            return colorRet;
        }
        public static List<Control> GetAllButton(Control container, List<Control> list)
        {
            foreach (Control c in container.Controls)
            {

                if (c is Button)
                    list.Add(c);
                if (c.Controls.Count > 0)
                    list = GetAllButton(c, list);
            }
            return list;
        }

        public static List<Control> GetAllButtons(Control container)
        {
            return GetAllButton(container, new List<Control>());
        }

        public static void InitColorButton(Form inputForm)
        {
            List<Control> controls = GetAllButtons(inputForm);
            foreach (Control c in controls)
            {
                c.BackColor = DocDrive_Windows.Operation.ThemseManager.THEMES_COLOR;
            }
        }

        public static void InitColorThemse(MetroForm inputForm, MetroStyleManager styleManager)
        {
            inputForm.Style = ThemseManager.THEMES_COLOR_TITLE_BAR;
            styleManager.Style = ThemseManager.THEMES_COLOR_STYLE;
        }

        public static void InitColorButtonAndThemse(MetroForm inputForm, MetroStyleManager styleManager)
        {
            List<Control> controls = GetAllButtons(inputForm);
            foreach (Control c in controls)
            {
                c.BackColor = ThemseManager.THEMES_COLOR;

                if (!c.Enabled)
                {
                    try
                    {
                        ControlsUtils.ChangeStateButtonToDeactive((Button)c, ((frmBookShelfUI)inputForm).getListStateImage);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e);
                    }
                }
                c.PreviewKeyDown += Button_PreviewKeyDown;

            }
            inputForm.Style = ThemseManager.THEMES_COLOR_TITLE_BAR;
            styleManager.Style = ThemseManager.THEMES_COLOR_STYLE;
        }

        private static void Button_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                    e.IsInputKey = true;
                    break;
            }

        }

        public static void ChangeStateButtonToDeactive(Button button, Dictionary<string, StateImage> listStateImage)
        {
            try
            {
                button.BackColor = DocConfig.DocConfigValue.THEMES_COLOR_ACTIVE;
                string imageName = listStateImage[button.Name].select;
                button.BackgroundImage = Properties.Resources.ResourceManager.GetObject(imageName) as Image;
                button.Enabled = false;
            }
            catch (Exception)
            {

            }
        }

        public static void ChangeStateButtonToActive(Button button, Dictionary<string, StateImage> listStateImage)
        {
            button.BackColor = ThemseManager.THEMES_COLOR;
            string imageName = listStateImage[button.Name].select;
            button.BackgroundImage = Properties.Resources.ResourceManager.GetObject(imageName) as Image;
            button.Enabled = true;

        }

        public static void ToolTip_Draw(System.Windows.Forms.ToolTip toolTip, object sender, DrawToolTipEventArgs e)
        {
            toolTip.BackColor = Color.Black;
            toolTip.ForeColor = Color.LightGray;
            e.DrawBackground();
            e.DrawBorder();
            e.DrawText();
        }
    }
    public class ColorRet
    {
        public Color color { get; set; }
        public MetroColorStyle colorStyle { get; set; }
        public MetroColorStyle colorTitleBar { get; set; }
        public MetroColorStyle colorTextboxBorder { get; set; }

    }
    public class StateImage
    {
        public string select { get; set; }
        public string selected { get; set; }
    }
}
