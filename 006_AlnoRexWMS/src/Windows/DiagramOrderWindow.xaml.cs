/*
 * Draws a diagram of how one document record links to other records and lets the user open any
 * record from it. The constructor stores the calling view and calls AddShapes. AddShapes loads the
 * root record's description, then walks descendants with CreateShapesRecursive and source records
 * with CreateShapesPickedRecursive, joining shapes with connectors. CreateOrGetShape keeps a
 * single shape per description text in createdShapes, so a record reached along several routes is
 * drawn once. After layout, ColorPaths can mark the route from the root to a final record, and a
 * double-click on a shape opens that record in a tab of the main window.
 */
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Diagram;
using AlnoRexWMS.Functions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for DiagramOrderWindow.xaml
    /// </summary>
    public partial class DiagramOrderWindow : ThemedWindow
    {
        /// <summary>
        /// Keyed by the shape's description text, not by record ID, so ColorPaths and FindPath work
        /// with descriptions too.
        /// </summary>
        private Dictionary<string, DiagramShape> createdShapes = new Dictionary<string, DiagramShape>();
        public string InvoiceID;
        RestRequests request;
        /// <summary>
        /// With 1, the details constructor still uses the WDOC queries; with 2, a double-click
        /// first maps the clicked ID to its WDOCID.
        /// </summary>
        private int mode = 0;
        MainWindow parentWindow;
        Views.Invoices invoices;
        Views.InvoiceDetails invoiceDetails;
        /// <summary>
        /// Opened from the invoices list: invoices is set, so every query uses the WDOC variants,
        /// and only this path can trigger ColorPaths.
        /// </summary>
        public DiagramOrderWindow(MainWindow parentWindow, Views.Invoices invoices,string InvoiceID)
        {
            request = new RestRequests();
            this.InvoiceID=InvoiceID;
            this.parentWindow = parentWindow;
            this.invoices = invoices;
            InitializeComponent();
            AddShapes();
        }
        /// <summary>
        /// Opened from a details view: invoices stays null, so mode decides between the WDOC
        /// queries (1) and the WDOD queries (any other value).
        /// </summary>
        public DiagramOrderWindow(MainWindow parentWindow, Views.InvoiceDetails invoiceDetails, string InvoiceID,int mode)
        {
            request = new RestRequests();
            this.mode = mode;
            this.InvoiceID = InvoiceID;
            this.parentWindow = parentWindow;
            this.invoiceDetails = invoiceDetails;
            InitializeComponent();
            AddShapes();
        }
        /// <summary>
        /// Runs as async void from the constructor, so any failure ends up in its own catch, which
        /// logs it and shows a message box.
        /// </summary>
        private async void AddShapes()
        {
            try
            {
                DataSet ds;
                // Both branches return an ID and DESCRIPTION column; only the WDOC branch also
                // returns FINALWDOCID and PDOCID, which the check further down reads.
                if (invoices != null || mode==1)
                    ds = await request.FillMobileCombobox("WDOC.ID, convert(nvarchar(10),WDOC.ID)  + CHAR(13) + CHAR(10) +ISNULL(WDOC.BOCODE,'') + CHAR(13) + CHAR(10) + WDOT.NOTES  + CHAR(13) + CHAR(10) + ISNULL(D1.DESCRIPTION,'') + CASE WHEN D2.DESCRIPTION IS NOT NULL THEN ' -> ' + D2.DESCRIPTION ELSE '' END as DESCRIPTION,FINALWDOCID,PDOCID", "WDOC INNER JOIN WDOT ON WDOT.ID = WDOTID LEFT JOIN WFDEPARTMENT D1 ON D1.ID=WDOC.DPTID1 LEFT JOIN WFDEPARTMENT D2 ON D2.ID=WDOC.DPTID2 WHERE WDOC.ID = " + InvoiceID);
                else
                    ds = await request.FillMobileCombobox("WDOC.ID,convert(nvarchar(10),WDOC.ID) + CHAR(13) + CHAR(10) + WDOT.NOTES + CHAR(13) + CHAR(10) + ISNULL(D1.DESCRIPTION,'') + CASE WHEN D2.DESCRIPTION IS NOT NULL THEN ' -> ' + D2.DESCRIPTION ELSE '' END as DESCRIPTION", "WDOD inner join WDOC on WDOC.ID=WDOCID INNER JOIN WDOT ON WDOT.ID = WDOTID LEFT JOIN WFDEPARTMENT D1 ON D1.ID=WDOC.DPTID1 LEFT JOIN WFDEPARTMENT D2 ON D2.ID=WDOC.DPTID2 WHERE WDOD.ID = " + InvoiceID);
                // If the query returns no rows, Rows[0] throws and nothing is drawn; the root
                // shape's Tag is InvoiceID.
                DiagramShape rootShape = CreateOrGetShape(InvoiceID, ds.Tables[0].Rows[0]["Description"].ToString());
                rootShape.StrokeThickness = 3;
                rootShape.FontWeight = FontWeights.Bold;
                rootShape.StrokeId = DevExpress.Diagram.Core.DiagramThemeColorId.AccentColor2;
                rootShape.BackgroundId = DevExpress.Diagram.Core.DiagramThemeColorId.MainLightColor;
                rootShape.ForegroundId = DevExpress.Diagram.Core.DiagramThemeColorId.MainDarkColor;
                diagramControl.Items.Add(rootShape);
                // Descendants are added first, then source records, and both finish before the
                // layout so the tree layout sees every item.
                await CreateShapesRecursive(InvoiceID, rootShape);
                await CreateShapesPickedRecursive(InvoiceID, rootShape);
                // ApplyTreeLayout positions all shapes and connectors added so far, and FitToPage
                // then scales the view so the whole tree fits.
                diagramControl.ApplyTreeLayout(null);
                diagramControl.FitToPage();
                // Coloring happens only from the invoices list, only when FINALWDOCID has a value
                // and only when PDOCID is empty.
                if ((invoices != null) && !string.IsNullOrEmpty(ds.Tables[0].Rows[0]["FINALWDOCID"].ToString()) && string.IsNullOrEmpty(ds.Tables[0].Rows[0]["PDOCID"].ToString()))
                {
                    // This query is limited to DELETED=0, so a deleted final record yields no rows
                    // and no coloring.
                    DataSet dsTemp = await request.FillMobileCombobox("convert(nvarchar(10),WDOC.ID) + CHAR(13) + CHAR(10) +ISNULL(WDOC.BOCODE,'') + CHAR(13) + CHAR(10) + WDOT.NOTES  + CHAR(13) + CHAR(10) + ISNULL(D1.DESCRIPTION,'') + CASE WHEN D2.DESCRIPTION IS NOT NULL THEN ' -> ' + D2.DESCRIPTION ELSE '' END as DESCRIPTION", "WDOC INNER JOIN WDOT ON WDOT.ID = WDOTID LEFT JOIN WFDEPARTMENT D1 ON D1.ID=WDOC.DPTID1 LEFT JOIN WFDEPARTMENT D2 ON D2.ID=WDOC.DPTID2 WHERE WDOC.DELETED=0 AND WDOC.ID = " + ds.Tables[0].Rows[0]["FINALWDOCID"].ToString());
                    // Both arguments are description texts; if either one does not match a key in
                    // createdShapes, ColorPaths returns without changing anything.
                    if (dsTemp.Tables[0].Rows.Count > 0)
                        ColorPaths(ds.Tables[0].Rows[0]["Description"].ToString(), dsTemp.Tables[0].Rows[0]["Description"].ToString());
                }
            }
            catch(Exception ex)
            {
                SetError.NewError("AddShapes",ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Depth-first: each returned row becomes a child shape with a connector from parentShape,
        /// and the method then recurses from that child.
        /// </summary>
        private async System.Threading.Tasks.Task CreateShapesRecursive(string parentId, DiagramShape parentShape)
        {
            try
            {
                DataSet ds;
                if (invoices != null || mode ==1)
                    ds = await request.GetRecursiveWDOC(parentId);
                else
                    ds = await request.GetRecursiveWDOD(parentId);
                if (ds != null && ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        string id = row["ID"].ToString();
                        string desc = row["DESCRIPTION"].ToString();
                        // Rows that point back to the root are skipped so the walk does not
                        // restart from the root; this is the only ID check in this method.
                        if (id != InvoiceID)
                        {
                            DiagramShape childShape = CreateOrGetShape(id, desc);
                            if (!diagramControl.Items.Contains(childShape))
                                diagramControl.Items.Add(childShape);
                            // A connector is added every time a row is met, even when the shape
                            // already existed, so one pair can end up with several connectors.
                            diagramControl.Items.Add(CreateConnector(parentShape, childShape));
                            await CreateShapesRecursive(id, childShape);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("CreateShapesRecursive", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Walks the other way: each returned row is a source of childShape, and its connector runs
        /// from that source to childShape.
        /// </summary>
        private async System.Threading.Tasks.Task CreateShapesPickedRecursive(string parentId, DiagramShape childShape)
        {
            try
            {
                DataSet ds;
                if (invoices != null || mode == 1)
                    ds = await request.GetPickedRecursiveWDOC(parentId);
                else
                    ds = await request.GetPickedRecursiveWDOD(parentId);
                if (ds != null && ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        string id = row["ID"].ToString();
                        string desc = row["DESCRIPTION"].ToString();
                        DiagramShape parentShape = CreateOrGetShape(id, desc);
                        if (!diagramControl.Items.Contains(parentShape))
                            diagramControl.Items.Add(parentShape);
                        // The arrow points toward the record the walk started from, which is the
                        // direction FindPath follows.
                        diagramControl.Items.Add(CreateConnector(parentShape, childShape));
                        // Each source other than the root is expanded both down (its other
                        // descendants) and up (its own sources); its own try/catch means a failure
                        // at one level is reported and the caller's loop carries on.
                        if (id != InvoiceID)
                        {
                            await CreateShapesRecursive(id, parentShape);
                            await CreateShapesPickedRecursive(id, parentShape);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("CreateShapesRecursive", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Lookup is by text, so two records with the same description share one shape, and that
        /// shape keeps the Tag of whichever record created it first.
        /// </summary>
        private DiagramShape CreateOrGetShape(string ID, string text)
        {
            if (createdShapes.ContainsKey(text))
            {
                return createdShapes[text];
            }
            else
            {
                DiagramShape shape = new DiagramShape
                {
                    Content = text,
                    FontSize = 14,
                    Shape = DevExpress.Diagram.Core.BasicShapes.Rectangle,
                    Width = 160,
                    Height = 85,
                    Tag=ID
                };
                // Marks right-button presses as handled so the routed mouse event stops at the
                // shape.
                shape.PreviewMouseRightButtonDown += (s, e) => e.Handled = true;
                shape.MouseDoubleClick += Shape_MouseDoubleClick;
                createdShapes[text] = shape;
                return shape;
            }
        }
        /// <summary>
        /// Opens the record whose ID is in the shape's Tag as a tab in the main window and closes
        /// this window.
        /// </summary>
        private async void Shape_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (sender is DiagramShape shape)
            {
                string ID = shape.Tag as string;
                try
                {
                    // In mode 2 the Tag holds a WDOD ID; if the lookup finds no row, the original
                    // ID is used unchanged.
                    if (mode == 2)
                    {
                        DataSet dsTemp = await request.FillMobileCombobox("WDOCID", "WDOD where ID=" + ID);
                        if (dsTemp != null && dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0)
                            ID = dsTemp.Tables[0].Rows[0][0].ToString();
                    }
                    DataSet ds = await request.FillMobileCombobox("[dbo].[GetFirstWDotType](" + ID + ")", "WDOC where ID=" + ID);
                    string Type = "01";
                    if (ds != null)
                    {
                        Type = ds.Tables[0].Rows[0][0].ToString();
                    }
                    // The InvoiceDetails constructor is chosen by argument list: the invoices list
                    // or the details view's invoicesWindow is passed when one exists, and the
                    // four-argument form is used otherwise.
                    Type TabType = typeof(Views.InvoiceDetails);
                    object invoicesInstance = null;
                    if (invoices != null)
                    {
                        invoicesInstance = Activator.CreateInstance(TabType, new object[] { "WDOC", ID, parentWindow, "1",invoices });
                    }
                    else if (invoiceDetails != null && invoiceDetails.invoicesWindow != null)
                    {
                        invoicesInstance = Activator.CreateInstance(TabType, new object[] { "WDOC", ID, parentWindow, "1", invoiceDetails.invoicesWindow });
                    }
                    else if (invoiceDetails != null && invoiceDetails.invoicesWindow == null)
                    {
                        invoicesInstance = Activator.CreateInstance(TabType, new object[] { "WDOC", ID, parentWindow, "1" });
                    }
                    Models.TabModel tab = new Models.TabModel("Παραστατικό:"  + ID, DevExpress.Utils.DefaultBoolean.True, (UserControl)invoicesInstance, "1");
                    // Tabs are matched by title, so double-clicking the same record again selects
                    // the existing tab and drops the instance just built.
                    bool found = false;
                    foreach (var tabmodel in parentWindow.Tabs)
                    {
                        if (tabmodel.Title == "Παραστατικό:"  + ID)
                        {
                            tab = tabmodel;
                            found = true;
                            break;
                        }
                    }
                    if (found)
                        parentWindow.tbcMain.SelectedItem = tab;
                    else
                    {
                        parentWindow.Tabs.Add(tab);
                        parentWindow.tbcMain.SelectedItem = tab;
                    }
                    // Runs only if nothing above threw; otherwise the window stays open after the
                    // error message.
                    this.Close();
                }
                catch (Exception ex)
                {
                    SetError.NewError("OpenDetailsBrowser", ex?.ToString(), ex.Message);
                    DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
        /// <summary>
        /// Straight connector from "from" to "to"; FindPath reads BeginItem and EndItem to follow
        /// it.
        /// </summary>
        private DiagramConnector CreateConnector(DiagramShape from, DiagramShape to)
        {
            return new DiagramConnector
            {
                Type = DevExpress.Diagram.Core.ConnectorType.Straight,
                BeginItem = from,
                EndItem = to
            };
        }
        /// <summary>
        /// Shared state for the FindPath recursion, passed by ref; visited is a reference type, so
        /// every level fills the same set.
        /// </summary>
        struct PathEvalt
        {
            public string destinationId;
            public HashSet<string> visited;
            public DiagramOrderWindow bsd ;

        }
        /// <summary>
        /// Colors every shape: the destination keeps theme colors with a dark green outline, shapes
        /// on a route to it turn light green, and all others turn light coral with a dark red
        /// outline.
        /// </summary>
        void ColorPaths(string rootId, string destinationId)
        {
            var state =default(PathEvalt);
            state.destinationId = destinationId;
            state.bsd = this;
            if (!createdShapes.ContainsKey(rootId) || !createdShapes.ContainsKey(state.destinationId))
                return;
            state.visited = new HashSet<string>();
            // Fills visited with every shape that lies on some route from rootId to destinationId,
            // the two end shapes included.
            FindPath(rootId,ref state);
            foreach (var pair in createdShapes)
            {
                var shape = pair.Value;

                // The destination is checked first, so it never gets the light green fill even
                // though FindPath adds it to visited.
                if (pair.Key == state.destinationId)
                {   
                    shape.BackgroundId = DevExpress.Diagram.Core.DiagramThemeColorId.MainLightColor;
                    shape.ForegroundId = DevExpress.Diagram.Core.DiagramThemeColorId.MainDarkColor;
                    shape.Stroke = Brushes.DarkGreen;

                }
                else if (state.visited.Contains(pair.Key))
                {
                    shape.Background = Brushes.LightGreen;
                    shape.Stroke = Brushes.DarkGreen;
                    shape.ForegroundId = DevExpress.Diagram.Core.DiagramThemeColorId.MainDarkColor;
              
                }
                else
                {
                    shape.Background = Brushes.LightCoral;
                    shape.Stroke = Brushes.DarkRed;
                    shape.ForegroundId = DevExpress.Diagram.Core.DiagramThemeColorId.MainDarkColor;
                }
            }
        }
        /// <summary>
        /// Returns true when destinationId can be reached from currentId by following connector
        /// arrows, adding currentId to visited on the way back.
        /// </summary>
        bool FindPath(string currentId,ref PathEvalt state)
        {
            if (currentId == state.destinationId)
            {
                state.visited.Add(currentId);
                return true;
            }
            // Every call scans all connectors in the diagram and treats as children the ones whose
            // begin shape's text equals currentId.
            var children = diagramControl.Items.OfType<DiagramConnector>();
            bool found = false;
            foreach (var it in children)
            {
               
                if (it.BeginItem is DiagramShape bgn && it.EndItem is DiagramShape  end && bgn.Content.ToString() == currentId)
                {

                    // The loop does not stop at the first hit, so every route is marked. Example:
                    // with A→B, B→D and A→C, FindPath(A) reaches D through B, visited becomes {D,
                    // B, A}, and C stays coral.
                    if (FindPath(end.Content.ToString() , ref state))
                    {
                       
                        state.visited.Add(currentId);
                        found = true;
                    }
                }
            }

            return found;
        }
    }
}
