// Host types for the screens linked from 002_AlnoRexUser (ConnectionsScreen, Windows/LicencingWindow):
// their names resolve to this client's own classes.
global using MainWindow = AlnoRexWMS.MainWindow;
global using LogIn = AlnoRexWMS.Windows.LogIn;
global using RestRequests = AlnoRexWMS.Functions.RestRequests;
global using ReadXml = AlnoRexWMS.Settings.ReadXml;
global using WriteXml = AlnoRexWMS.Settings.WriteXml;
global using WaitCursor = AlnoRexWMS.Models.WaitCursor;
global using User = AlnoRexWMS.Entities.User;
global using SetError = AlnoRexWMS.Functions.SetError;
global using Properties = AlnoRexWMS.Properties;

// The linked files import these namespaces of their own part; here the aliases above stand for them.
namespace AlnoRexUser.Functions { }
namespace AlnoRexUser.Models { }
namespace AlnoRexUser.Entities { }
namespace AlnoRexUser.Settings { }
