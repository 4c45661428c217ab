// Classes shared with other parts are linked source (AlnoRex3PL.csproj) under the namespaces of the
// part that holds them. These lines let this client's files name them, and let the linked files'
// names for their own client's classes (MainWindow, RestRequests, LogIn...) resolve to this client's.
global using MainWindow = AlnoRex3PL.MainWindow;
global using LogIn = AlnoRex3PL.Windows.LogIn;
global using ParameterBrowser = AlnoRex3PL.Windows.ParameterBrowser;
global using RestRequests = AlnoRex3PL.Functions.RestRequests;
global using SetError = AlnoRex3PL.Functions.SetError;
global using User = AlnoRexWMS.Entities.User;
global using Model = AlnoRexWMS.Entities.Model;
global using Item = AlnoRexWMS.Entities.Item;
global using BrowserDetails = AlnoRexWMS.Views.BrowserDetails;
global using PrintWindow = AlnoRexWMS.Windows.PrintWindow;
global using PrintParameters = AlnoRexWMS.Windows.PrintParameters;
global using ConnectionsScreen = AlnoRexUser.ConnectionsScreen;
global using LicencingWindow = AlnoRexUser.Windows.LicencingWindow;
global using DepositAllotmentDTO = TalriRel.Entities.DepositAllotmentDTO;
global using Rounding = TalriRel.Entities.Rounding;
global using ScaleType = TalriRel.Entities.ScaleType;
global using Properties = AlnoRex3PL.Properties;

// The linked files import these namespaces of their own client; here their classes are the ones above.
namespace AlnoRexWMS.Functions { }
namespace AlnoRexUser.Functions { }
namespace AlnoRexUser.Entities { }
