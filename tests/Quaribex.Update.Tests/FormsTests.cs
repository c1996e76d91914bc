/*
 * Checks the two windows through their named controls, and the user's saved options through the
 * registry. Controls are found by name across nested containers. The update list is filled by
 * calling UpdateForm's non-public UpdateUI method by reflection with dictionaries keyed by product
 * code, with no download or install. The options test runs inside a Sandbox, so the user's saved
 * options are restored afterwards. It also checks that the choices made in one OptionsForm are
 * what the next form shows and what OptionsHelper returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Quaribex.Update.Properties;
using Xunit;

namespace Quaribex.Update.Tests
{
    public class FormsTests
    {
        static T Find<T>(Form form, string name) where T : Control
        {
            // Searches child containers too; Single throws when the name matches no control or
            // more than one, so a renamed or duplicated control fails the test.
            return (T)form.Controls.Find(name, true).Single();
        }

        [Fact]
        public void WindowsOpenWithAllTheirResources()
        {
            // The generated resource class exposes each resource as a static non-public property.
            // Culture is skipped because it is null until set. Passing the name as the message
            // means a failing assert names the missing resource.
            foreach (PropertyInfo resource in typeof(Resources).GetProperties(BindingFlags.Static | BindingFlags.NonPublic))
            {
                Assert.True(resource.Name == "Culture" || resource.GetValue(null) != null, resource.Name);
            }
            using (UpdateForm form = new UpdateForm())
            using (OptionsForm options = new OptionsForm())
            {
                Assert.Equal("Quaribex Update", form.Text);
                Assert.Equal("Install", Find<Button>(form, "InstallButton").Text);
                Assert.Equal("Options", Find<Button>(form, "OptionsButton").Text);
                Assert.Equal("Close", Find<Button>(form, "CloseButton").Text);
                // Exactly one image is expected in the list's small image list.
                Assert.Single(Find<ListView>(form, "UpdateListView").SmallImageList.Images);
                Assert.Equal("Options", options.Text);
                Assert.Equal("Manual proxy", Find<RadioButton>(options, "ManualProxyRadioButton").Text);
                Assert.Equal("OK", Find<Button>(options, "OKButton").Text);
            }
        }

        [Fact]
        public void UpdateIsListedWithItsDescription()
        {
            Guid code = Guid.NewGuid();
            // The "%" in the command line is a placeholder; the assert below expects UpdateUI to
            // replace it with the installed product's value.
            ProductDescription update = new ProductDescription(code, "Quaribex Study", "Study 2.0<br/>New viewer",
                new Version(2, 0), new Uri("http://www.updates.example/download/Study-2.0.zip"), "INSTALLDIR=\"%\"");
            MethodInfo updateUI = typeof(UpdateForm).GetMethod("UpdateUI", BindingFlags.Instance | BindingFlags.NonPublic);
            using (UpdateForm form = new UpdateForm())
            {
                ListView list = Find<ListView>(form, "UpdateListView");
                // Reading Handle creates the list's native window, which a WinForms ListView needs
                // before it raises selection events for the Selected change below.
                Assert.NotEqual(IntPtr.Zero, list.Handle);
                updateUI.Invoke(form, new object[] {
                    new Dictionary<Guid, InstallationDescription> { { code, new InstallationDescription(code, new Version(1, 0), "INSTALLDIR=\"/opt\"") } },
                    new Dictionary<Guid, ProductDescription> { { code, update } } });

                Assert.Equal(Resources.MessageUpdateAvailable, Find<Label>(form, "UpdateLabel").Text);
                Assert.Equal(new[] { "Product", "Installed", "Available" }, list.Columns.Cast<ColumnHeader>().Select(c => c.Text));
                Assert.Equal(new[] { "Quaribex Study", "1.0", "2.0" }, list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                // UpdateUI is expected to change the passed ProductDescription itself: "%" becomes
                // "/opt", taken from the installed product's command line.
                Assert.Equal("INSTALLDIR=\"/opt\"", update.CommandLine);
                list.Items[0].Selected = true;
                // The description's "<br/>" is expected as a Windows line break in the text box.
                Assert.Equal("Study 2.0\r\nNew viewer", Find<TextBox>(form, "DescriptionTextBox").Text);

                // The installed version now equals the available 2.0, so nothing is offered. The
                // empty list shows that UpdateUI rebuilds the items instead of adding to them.
                updateUI.Invoke(form, new object[] {
                    new Dictionary<Guid, InstallationDescription> { { code, new InstallationDescription(code, new Version(2, 0), string.Empty) } },
                    new Dictionary<Guid, ProductDescription> { { code, update } } });
                Assert.Equal(Resources.MessageUpdateNone, Find<Label>(form, "UpdateLabel").Text);
                Assert.Empty(list.Items);
            }
        }

        [Fact]
        public void OptionsAreShownSavedAndKept()
        {
            using (new Sandbox())
            {
                // Removing the options key means the form starts with nothing saved, so the
                // automatic proxy is expected as the default. Sandbox's Dispose tolerates the
                // missing key.
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(Sandbox.OPTIONS_KEY);
                using (OptionsForm form = new OptionsForm())
                {
                    form.Show();
                    Assert.True(Find<RadioButton>(form, "AutomaticProxyRadioButton").Checked);
                    Find<RadioButton>(form, "ManualProxyRadioButton").Checked = true;
                    Find<TextBox>(form, "ProxyUriTextBox").Text = "127.0.0.1";
                    Find<TextBox>(form, "ProxyPortTextBox").Text = "8699";
                    Find<Button>(form, "OKButton").PerformClick();
                }
                // A new form must show what OK saved. Choosing No proxy and then clicking Close
                // must save nothing, as the Manual assert below checks.
                using (OptionsForm form = new OptionsForm())
                {
                    form.Show();
                    Assert.True(Find<RadioButton>(form, "ManualProxyRadioButton").Checked);
                    Assert.Equal("8699", Find<TextBox>(form, "ProxyPortTextBox").Text);
                    Find<RadioButton>(form, "NoProxyRadioButton").Checked = true;
                    Find<Button>(form, "CloseButton").PerformClick();
                }

                Assert.Equal(ProxyConfig.Manual, OptionsHelper.Load().ProxyConfig);
                // The manual address and port are expected to be combined into one proxy URI, with
                // a trailing slash.
                Assert.Equal(new Uri("http://127.0.0.1:8699/"), ((WebProxy)OptionsHelper.GetWebProxy()).Address);
                OptionsHelper.Save(new Options { ProxyConfig = ProxyConfig.None });
                Assert.Null(OptionsHelper.GetWebProxy());
            }
        }
    }
}
