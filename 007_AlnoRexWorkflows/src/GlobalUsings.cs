// Classes shared with other parts are linked source (AlnoRexWorkflows.csproj) under the namespaces of
// the part that holds them. These lines let this client's files name them, and let the linked files'
// names for their own client's classes (MainWindow, RestRequests, LogIn...) resolve to this client's.
global using MainWindow = AlnoRexWorkflows.MainWindow;
global using LogIn = AlnoRexWorkflows.Windows.LogIn;
global using RestRequests = AlnoRexWorkflows.Functions.RestRequests;
global using SetError = AlnoRexWorkflows.Functions.SetError;
global using InvoiceDetails = AlnoRexWorkflows.Views.InvoiceDetails;
global using TabModel = AlnoRexWMS.Models.TabModel;
global using WaitCursor = AlnoRexWMS.Models.WaitCursor;
global using ToastNotificationManager = AlnoRexWMS.Models.ToastNotificationManager;
global using ReadXml = AlnoRexWMS.Settings.ReadXml;
global using WriteXml = AlnoRexWMS.Settings.WriteXml;
global using User = AlnoRexWMS.Entities.User;
global using UserType = AlnoRexWMS.Entities.UserType;
global using Model = AlnoRexWMS.Entities.Model;
global using Item = AlnoRexWMS.Entities.Item;
global using MyItem = AlnoRexWMS.Entities.MyItem;
global using MyShelf = AlnoRexWMS.Entities.MyShelf;
global using WMSInvoice = AlnoRexWMS.Entities.WMSInvoice;
global using SplashScreenView = AlnoRexWMS.SplashScreenView;
global using DynamicBrowser = AlnoRexWMS.Views.DynamicBrowser;
global using DoubleGridBrowser = AlnoRexWMS.Views.DoubleGridBrowser;
global using PrintBrowser = AlnoRexWMS.Views.PrintBrowser;
global using Browsers = AlnoRex3PL.Views.Browsers;
global using BrowserDetails = AlnoRexWMS.Views.BrowserDetails;
global using PrintWindow = AlnoRexWMS.Windows.PrintWindow;
global using PrintParameters = AlnoRexWMS.Windows.PrintParameters;
global using PrintCopiesWindow = AlnoRex3PL.Windows.PrintCopiesWindow;
global using NotificationWindow = AlnoRexWMS.Windows.NotificationWindow;
global using ConnectionsScreen = AlnoRexUser.ConnectionsScreen;
global using LicencingWindow = AlnoRexUser.Windows.LicencingWindow;
global using Properties = AlnoRexWorkflows.Properties;

// The linked files import these namespaces of their own client; here their classes are the ones above.
namespace AlnoRexWMS.Functions { }
namespace AlnoRex3PL.Functions { }
namespace AlnoRexUser.Functions { }
namespace AlnoRexUser.Entities { }
