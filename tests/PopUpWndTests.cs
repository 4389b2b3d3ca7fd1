/*
 * Loads the built PopUpWnd assembly and checks that its resources hold every text key and image
 * the main window needs.
 */
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Resources;
using Xunit;

namespace ReaderMode.Tests
{
    public class PopUpWndTests
    {
        /// <summary>
        /// Reads the built PopUpWnd.exe's resources under Mono without starting WPF.
        /// </summary>
        [Fact]
        public void ExeHoldsEveryTextAndImageThatMainWindowReads()
        {
            Assembly popUpWnd = Assembly.LoadFrom(Built.PathOf("PopUpWnd"));

            // Looks up strings in the assembly's PopUpWnd.TextTable resources; an empty or missing
            // entry fails with the key's name as message.
            ResourceManager textTable = new ResourceManager("PopUpWnd.TextTable", popUpWnd);
            string[] texts = { "POPUP_TITLE", "POPUP_CONTENT", "POPUP_TITLE_10T550", "POPUP_CONTENT_10T550",
                "POPUP_TITLE_DAYLIGHTMODE", "POPUP_CONTENT_DAYLIGHTMODE", "BUTTON_CLOSE", "ChkLabel" };
            foreach (string text in texts)
            {
                Assert.False(string.IsNullOrEmpty(textTable.GetString(text)), text);
            }

            string[] images;
            // WPF stores the compiled images in the g.resources stream, keyed by lower-case
            // relative path, so only the key names are collected.
            using (ResourceReader reader = new ResourceReader(popUpWnd.GetManifestResourceStream("PopUpWnd.g.resources")))
            {
                images = reader.Cast<DictionaryEntry>().Select(entry => (string)entry.Key).ToArray();
            }
            // Nine names, three states times three parts, such as popup_btn_default_normal_l.
            string[] buttonImages = (from state in new[] { "normal", "rollover", "press" }
                                     from part in new[] { "l", "m", "r" }
                                     select "popup_btn_default_" + state + "_" + part).ToArray();
            // Together with the three close images, twelve PNG files are expected under
            // resources/.
            foreach (string image in new[] { "popup_close_n", "popup_close_r", "popup_close_d" }.Concat(buttonImages))
            {
                Assert.Contains("resources/" + image + ".png", images);
            }
        }
    }
}
