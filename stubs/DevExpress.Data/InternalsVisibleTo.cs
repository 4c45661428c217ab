// Part of the DevExpress 21.2 stand-in: the WPF half (DevExpress.Xpf) renders and previews the report documents
// and filters grids with the criteria text, so it sees the internal members that do that work.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("DevExpress.Xpf")]
