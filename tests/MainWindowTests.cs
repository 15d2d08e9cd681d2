/*
 * Starts the program through its entry point on an STA thread and polls up to 200 times at 100 ms,
 * 20 seconds in all, for a visible CertificateInstallerGUI. It counts that window's picture boxes
 * with images on the UI thread, closes the window and expects the entry point to return. It then
 * shows a PINForm built with a null argument.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace BrisaVan.Tests
{
    public class MainWindowTests : Sandbox
    {
        [Fact]
        public void StartOpensMainWindowWithThreeImageButtonsAndPINFormOpens()
        {
            Thread ui = new Thread(() => typeof(Program).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }));
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Form main = null;
            for (int i = 0; i < 200 && main == null; i++)
            {
                Thread.Sleep(100);
                main = Application.OpenForms.OfType<CertificateInstallerGUI>().FirstOrDefault(f => f.Visible);
            }
            Assert.NotNull(main);
            // The controls belong to the UI thread, so the count is read through Invoke.
            int imageButtons = (int)main.Invoke(new Func<int>(() => main.Controls.OfType<PictureBox>().Count(p => p.Image != null)));
            main.Invoke(new Action(main.Close));
            Assert.True(ui.Join(10000));
            // Asserted only after the window is closed and the thread joined, so a wrong count
            // leaves no window open.
            Assert.Equal(3, imageButtons);

            using (PINForm pinForm = new PINForm(null))
            {
                pinForm.Show();
                Assert.True(pinForm.Visible);
                Assert.NotNull(pinForm.Controls.OfType<PictureBox>().Single().Image);
            }
        }
    }
}
