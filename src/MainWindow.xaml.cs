/*
 * Keeps a web address in a per-user text file and shows that page in an embedded WebView2 browser.
 * The constructor loads the saved address, or the default, and opens it once the window has
 * loaded; the button and the Enter key reopen it. Opening checks the address, saves it, starts
 * WebView2 with developer tools off, then navigates.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;

namespace ObteRix;

public partial class MainWindow : Window
{
    private const string DefaultUrl = "https://workspaces.example/";
    private readonly string _settings;

    public MainWindow()
    {
        InitializeComponent();
        var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ObteRix");
        Directory.CreateDirectory(folder);
        _settings = Path.Combine(folder, "server.txt");
        Address.Text = File.Exists(_settings) ? File.ReadAllText(_settings).Trim() : DefaultUrl;
        // A saved file that is empty or only whitespace falls back to the default.
        if (string.IsNullOrWhiteSpace(Address.Text)) Address.Text = DefaultUrl;
        Loaded += async (_, _) => await OpenAsync();
    }

    private async System.Threading.Tasks.Task OpenAsync()
    {
        // Only absolute http or https addresses pass; anything else shows a prompt and keeps the
        // current page.
        if (!Uri.TryCreate(Address.Text.Trim(), UriKind.Absolute, out var uri) || (uri.Scheme != Uri.UriSchemeHttps && uri.Scheme != Uri.UriSchemeHttp))
        {
            MessageBox.Show(this, "Enter the ObteRixs address, starting with https://.");
            return;
        }
        // Written only after validation, so an invalid entry never replaces the stored address.
        File.WriteAllText(_settings, uri.ToString());
        try
        {
            // CoreWebView2 is null until this completes, so its settings are set afterwards.
            await Browser.EnsureCoreWebView2Async();
            Browser.CoreWebView2.Settings.AreDevToolsEnabled = false;
            Browser.Source = uri;
        }
        catch (Exception ex)
        {
            MessageBox.Show(this, "WebView2 is not available yet. Install the Evergreen WebView2 runtime, then open ObteRix again.\n\n" + ex.Message);
        }
    }

    private async void Open_Click(object sender, RoutedEventArgs e)
    {
        await OpenAsync();
    }

    private async void Address_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Enter) await OpenAsync();
    }

    private void FullScreen_Click(object sender, RoutedEventArgs e)
    {
	// Enter: frameless + true fullscreen. Exit: restore the window with decorations.
		if (WindowStyle == WindowStyle.None)
		{
			WindowStyle = WindowStyle.SingleBorderWindow;
			WindowState = WindowState.Normal;
			return;
		}
		// Style is cleared before maximizing so the window covers the whole screen.
		// A window maximized already is restored first, else maximizing changes nothing.
		WindowState = WindowState.Normal;
		WindowStyle = WindowStyle.None;
		WindowState = WindowState.Maximized;
	}
}
