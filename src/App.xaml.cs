namespace ObteRix;

public partial class App : System.Windows.Application
{
}
