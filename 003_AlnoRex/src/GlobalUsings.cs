// Classes shared with other parts are linked source (AlnoRex.Config.csproj) under the namespaces of
// the part that holds them. These lines let this client's files name them, and let the linked files'
// names for their own client's classes (MainWindow, RestRequests, User, LogIn, Properties...) resolve
// to this client's.
global using MainWindow = AlnoRex.MainWindow;
global using LogIn = AlnoRex3PL.Windows.LogIn;
global using RestRequests = AlnoRex.Functions.RestRequests;
global using SetError = AlnoRex.Functions.SetError;
global using User = AlnoRex.Entities.User;
global using InsertDevice = AlnoRex.Views.InsertDevice;
global using Properties = AlnoRex.Properties;
global using DoubleGridBrowser = AlnoRexWMS.Views.DoubleGridBrowser;
global using ConnectionsScreen = AlnoRexUser.ConnectionsScreen;
global using LicencingWindow = AlnoRexUser.Windows.LicencingWindow;

// The linked files import these namespaces of their own client; here their classes are the ones above.
namespace AlnoRexUser.Functions { }
namespace AlnoRexUser.Entities { }
namespace AlnoRexUser.Views { }
namespace AlnoRexWMS.Functions { }
