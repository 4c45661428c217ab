// Joins 004 to the shared settings classes compiled here as linked source (see AlnoRex.Setup.csproj): the service's
// reader of the Xmls folder and the clients' writer, so the wizard writes the files the service reads.
global using ReadXml = TalriRel.Settings.ReadXml;
global using WriteXml = AlnoRexWMS.Settings.WriteXml;
