using System;
using System.Threading;
using System.Windows.Forms;
using DocDrive_Windows.Utils;
using Xunit;

namespace DocDrive.Tests.App.Core
{
    /// <summary>Snapshot blocking: the message filter Program.Main installs.</summary>
    public class SnapshotTests
    {
        private const int WM_KEYDOWN = 0x100;
        private const int VK_SNAPSHOT = 44;

        /// <summary>The PrintScreen key is swallowed and empties the clipboard; another key passes and leaves it.</summary>
        [Fact]
        public void PrintScreenEmptiesTheClipboard()
        {
            var filter = new PrintScreenMessageFilter();
            bool otherKeyPassed = false, printScreenSwallowed = false, keptAfterOtherKey = false, keptAfterPrintScreen = true;
            var sta = new Thread(() =>
            {
                Clipboard.SetText("page text");
                Message key = Message.Create(IntPtr.Zero, WM_KEYDOWN, (IntPtr)(int)Keys.A, IntPtr.Zero);
                otherKeyPassed = !filter.PreFilterMessage(ref key);
                keptAfterOtherKey = Clipboard.ContainsText();

                Message printScreen = Message.Create(IntPtr.Zero, WM_KEYDOWN, (IntPtr)VK_SNAPSHOT, IntPtr.Zero);
                printScreenSwallowed = filter.PreFilterMessage(ref printScreen);
                keptAfterPrintScreen = Clipboard.ContainsText();
            });
            sta.SetApartmentState(ApartmentState.STA);
            sta.Start();
            sta.Join();

            Assert.True(otherKeyPassed);
            Assert.True(keptAfterOtherKey);
            Assert.True(printScreenSwallowed);
            Assert.False(keptAfterPrintScreen);
        }
    }
}
