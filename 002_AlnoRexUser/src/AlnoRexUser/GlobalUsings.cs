// The client screens this part links from 006_AlnoRexWMS, and the login it links from 005 (see
// AlnoRexUser.csproj), name their host's main window, settings and screens; in this build those names
// stand for this client's own classes.
global using MainWindow = AlnoRexUser.MainWindow;
global using LogIn = AlnoRex3PL.Windows.LogIn;
global using LicencingWindow = AlnoRexUser.Windows.LicencingWindow;
global using RestRequests = AlnoRexUser.Functions.RestRequests;
global using User = AlnoRexUser.Entities.User;
global using Properties = AlnoRexUser.Properties;
global using BalancesExport = AlnoRexUser.Views.BalancesExport;
global using LotDetails = AlnoRex.Views.LotDetails;
global using CreateLot = AlnoRex.Windows.CreateLot;
global using CreateItem = AlnoRex.Windows.CreateItem;
global using SearchItems = AlnoRexUser.Windows.SearchItems;
global using WaitCursor = AlnoRexWMS.Models.WaitCursor;
// The error browser MainWindow opens as CustomBrowsers("Errors", ...) is 006's DynamicBrowser.
global using CustomBrowsers = AlnoRexWMS.Views.DynamicBrowser;

namespace AlnoRexWMS.Functions
{
    // The linked 006 screens call the request and error classes of their own namespace: here they
    // are this client's (same routes, same service).
    public class RestRequests : AlnoRexUser.Functions.RestRequests { }
    public class SetError : AlnoRexUser.Functions.SetError { }
}
