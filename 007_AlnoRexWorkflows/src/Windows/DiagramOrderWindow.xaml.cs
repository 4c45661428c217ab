/*
 * Shows, in a DevExpress diagram, the network of workflow documents linked to one document, and
 * lets the user open any of them in a tab of the main window. Each of the five constructors
 * records which browser or details view opened the window. That caller, together with mode,
 * decides whether IDs go to the WDOC or the WDOD queries and which constructor arguments an opened
 * tab receives. AddShapes runs from every constructor: it loads the root, walks linked documents
 * in both directions through server calls, lays out the tree and may color the route to a final
 * document. Shapes are shared through a dictionary keyed by description text, which ColorPaths and
 * DFS also use as node identity.
 */
using DevExpress.Xpf.Diagram;
using AlnoRexWorkflows.Functions;
using AlnoRexWMS.Models;
using AlnoRexWorkflows.Views;
using RestSharp.Authenticators;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace AlnoRexWorkflows.Windows
{
    public partial class DiagramOrderWindow
    {
        /// <summary>
        /// Compared with returned row IDs so the walks do not expand the root a second time; it is
        /// treated as a WDOC ID when a browser opened the window or mode is 1, and as a WDOD ID
        /// otherwise.
        /// </summary>
        public string InvoiceID;
        private RestRequests request;
        private MainWindow parentWindow;
        private ControlOrdersBrowser controlOrdersBrowser;
        private OrdersDepartmentBrowser ordersDepartmentBrowser;
        private ControlReceiptsBrowser controlReceiptsBrowser;
        private InvoiceDetails invoiceDetails;
        private ReceiptDetails receiptDetails;
        /// <summary>
        /// Keyed by the shape's description text, not by ID, so two documents with identical
        /// descriptions share one shape, and ColorPaths must be given description texts.
        /// </summary>
        private Dictionary<string, DiagramShape> createdShapes = new Dictionary<string, DiagramShape>();
        /// <summary>
        /// Stays 0 in the three browser constructors. Mode 1 sends every query to WDOC, any other
        /// value without a browser uses the WDOD queries, and 2 also makes a double-click translate
        /// the ID to its WDOC first.
        /// </summary>
        private int mode = 0; // 1 για κουμπί εσωτερικου, 2 για κουμπί πιστωτικου
        /// <summary>
        /// Each constructor sets exactly one caller reference and leaves the others null, which the
        /// null checks elsewhere rely on. AddShapes must follow InitializeComponent because it uses
        /// diagramControl; being async void, it returns at its first await, so the constructor
        /// finishes before the diagram is filled.
        /// </summary>
        public DiagramOrderWindow(MainWindow parentWindow, ControlOrdersBrowser controlOrdersBrowser, string InvoiceID)
        {
            request = new RestRequests();
            this.InvoiceID = InvoiceID;
            this.parentWindow = parentWindow;
            this.controlOrdersBrowser = controlOrdersBrowser;
            InitializeComponent();
            AddShapes();
        }

        public DiagramOrderWindow(MainWindow parentWindow, ControlReceiptsBrowser controlReceiptsBrowser, string InvoiceID)
        {
            request = new RestRequests();
            this.InvoiceID = InvoiceID;
            this.parentWindow = parentWindow;
            this.controlReceiptsBrowser = controlReceiptsBrowser;
            InitializeComponent();
            AddShapes();
        }

        public DiagramOrderWindow(MainWindow parentWindow, OrdersDepartmentBrowser ordersDepartmentBrowser, string InvoiceID)
        {
            request = new RestRequests();
            this.InvoiceID = InvoiceID;
            this.parentWindow = parentWindow;
            this.ordersDepartmentBrowser = ordersDepartmentBrowser;
            InitializeComponent();
            AddShapes();
        }

        /// <summary>
        /// Only this constructor and the ReceiptDetails one set mode.
        /// </summary>
        public DiagramOrderWindow(MainWindow parentWindow, InvoiceDetails invoiceDetails, string InvoiceID, int mode)
        {
            request = new RestRequests();
            this.mode = mode;
            this.InvoiceID = InvoiceID;
            this.parentWindow = parentWindow;
            this.invoiceDetails = invoiceDetails;
            InitializeComponent();
            AddShapes();
        }

        public DiagramOrderWindow(MainWindow parentWindow, ReceiptDetails receiptDetails, string InvoiceID, int mode)
        {
            request = new RestRequests();
            this.mode = mode;
            this.InvoiceID = InvoiceID;
            this.parentWindow = parentWindow;
            this.receiptDetails = receiptDetails;
            InitializeComponent();
            AddShapes();
        }

        // Δημιουργία και τοποθέτηση shapes
        private async void AddShapes()
        {
            try
            {
                var ds = new DataSet();
                // The WDOC query also shows BOCODE and returns FINALWDOCID and PDOCID for the
                // coloring step below; the WDOD query resolves the WDOD row to its WDOC and
                // returns only ID and description.
                if (controlOrdersBrowser != null || ordersDepartmentBrowser != null || controlReceiptsBrowser != null || mode == 1)
                    ds = await request.FillMobileCombobox("WDOC.ID, convert(nvarchar(10),WDOC.ID)  + CHAR(13) + CHAR(10) +ISNULL(WDOC.BOCODE,'') + CHAR(13) + CHAR(10) + WDOT.NOTES  + CHAR(13) + CHAR(10) + ISNULL(D1.DESCRIPTION,'') + CASE WHEN D2.DESCRIPTION IS NOT NULL THEN ' -> ' + D2.DESCRIPTION ELSE '' END as DESCRIPTION,FINALWDOCID,PDOCID","WDOC INNER JOIN WDOT ON WDOT.ID = WDOTID LEFT JOIN WFDEPARTMENT D1 ON D1.ID=WDOC.DPTID1 LEFT JOIN WFDEPARTMENT D2 ON D2.ID=WDOC.DPTID2 WHERE WDOC.ID = " + ToSqlId(InvoiceID));
                else
                    ds = await request.FillMobileCombobox("WDOC.ID,convert(nvarchar(10),WDOC.ID) + CHAR(13) + CHAR(10) + WDOT.NOTES + CHAR(13) + CHAR(10) + ISNULL(D1.DESCRIPTION,'') + CASE WHEN D2.DESCRIPTION IS NOT NULL THEN ' -> ' + D2.DESCRIPTION ELSE '' END as DESCRIPTION", "WDOD inner join WDOC on WDOC.ID=WDOCID INNER JOIN WDOT ON WDOT.ID = WDOTID LEFT JOIN WFDEPARTMENT D1 ON D1.ID=WDOC.DPTID1 LEFT JOIN WFDEPARTMENT D2 ON D2.ID=WDOC.DPTID2 WHERE WDOD.ID = " + ToSqlId(InvoiceID));

                // Rows[0] throws when the query finds no row; the catch below reports it and the
                // diagram stays empty.
                var rootShape = CreateOrGetShape(InvoiceID, ds.Tables[0].Rows[0]["Description"].ToString());
                // A thicker stroke, bold text and separate theme colors mark the root; ColorPaths
                // may later overwrite its colors.
                rootShape.StrokeThickness = 3;
                rootShape.FontWeight = FontWeights.Bold;
                rootShape.StrokeId = DevExpress.Diagram.Core.DiagramThemeColorId.Color4;
                rootShape.BackgroundId = DevExpress.Diagram.Core.DiagramThemeColorId.Custom13;
                rootShape.ForegroundId = DevExpress.Diagram.Core.DiagramThemeColorId.Custom01;
                diagramControl.Items.Add(rootShape);

                // Linked documents below the root are added first, then source documents; both
                // walks share createdShapes, so a document reached by both appears once.
                await CreateShapesRecursive(InvoiceID, rootShape);
                await CreateShapesPickedRecursive(InvoiceID, rootShape);

                // Layout runs only after every await has finished, since no position is set on any
                // shape.
                diagramControl.ApplyTreeLayout();
                diagramControl.FitToPage();

                // Coloring applies only for the two order browsers, when the root names a final
                // document and has no PDOCID. The final document's text is built with the same
                // expression as the WDOC root text so it can match a shape already drawn;
                // DELETED=0 leaves dsTemp empty for a deleted final document, and then nothing is
                // colored.
                if ((controlOrdersBrowser != null || ordersDepartmentBrowser != null) && !String.IsNullOrEmpty(ds.Tables[0].Rows[0]["FINALWDOCID"].ToString()) && String.IsNullOrEmpty(ds.Tables[0].Rows[0]["PDOCID"].ToString()))
                {
                    var dsTemp = await request.FillMobileCombobox("convert(nvarchar(10),WDOC.ID) + CHAR(13) + CHAR(10) +ISNULL(WDOC.BOCODE,'') + CHAR(13) + CHAR(10) + WDOT.NOTES  + CHAR(13) + CHAR(10) + ISNULL(D1.DESCRIPTION,'') + CASE WHEN D2.DESCRIPTION IS NOT NULL THEN ' -> ' + D2.DESCRIPTION ELSE '' END as DESCRIPTION", "WDOC INNER JOIN WDOT ON WDOT.ID = WDOTID LEFT JOIN WFDEPARTMENT D1 ON D1.ID=WDOC.DPTID1 LEFT JOIN WFDEPARTMENT D2 ON D2.ID=WDOC.DPTID2 WHERE WDOC.DELETED=0 AND WDOC.ID = " + ToSqlId(ds.Tables[0].Rows[0]["FINALWDOCID"].ToString()));
                    if (dsTemp.Tables[0].Rows.Count > 0)
                        ColorPaths(ds.Tables[0].Rows[0]["Description"].ToString(), dsTemp.Tables[0].Rows[0]["Description"].ToString());
                }
            }
            catch (Exception ex)
            {
                // Any failure, including an ID rejected by ToSqlId, is logged and shown, and the
                // window stays open.
                SetError.NewError("AddShapes", ex.ToString(), ex.Message);
                
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message.ToString(), "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        // Αναδρομική δημιουργία shapes και connectors προς τα παιδιά
        private async Task CreateShapesRecursive(string parentId, DiagramShape parentShape)
        {
            try
            {
                var ds = new DataSet();
                // Same rule as in AddShapes, so the walk queries the same table the root ID came
                // from.
                if (controlOrdersBrowser != null || ordersDepartmentBrowser != null || controlReceiptsBrowser != null || mode == 1)
                    ds = await request.GetRecursiveWDOC(parentId);
                else
                    ds = await request.GetRecursiveWDOD(parentId);

                // A null or empty result ends the walk at this node.
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        string id = row["ID"].ToString();
                        string desc = row["DESCRIPTION"].ToString();

                        // Rows that lead back to the root are skipped so the walk does not restart
                        // from it.
                        if (id != InvoiceID)
                        {
                            DiagramShape childShape = CreateOrGetShape(id, desc);

                            // A reused shape is added to the diagram once, but a connector is
                            // added for every parent that lists it, so a document with two parents
                            // gets two incoming arrows.
                            if (!diagramControl.Items.Contains(childShape))
                                diagramControl.Items.Add(childShape);

                            // Σύνδεση από γονέα προς παιδί
                            diagramControl.Items.Add(CreateConnector(parentShape, childShape));

                            // Αναδρομή για παιδιά του παρόντος child
                            await CreateShapesRecursive(id, childShape);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Each level has its own catch, so an error deep in one branch is reported and the
                // caller's loop continues with its next row.
                SetError.NewError("CreateShapesRecursive", ex.ToString(), ex.Message);
                
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message.ToString(), "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Walks the other direction: for parentId it fetches the documents returned by the picked
        /// query and draws each as a source with an arrow into childShape, the shape of parentId.
        /// Each source other than the root is then expanded downward, so its other linked documents
        /// appear, and upward through its own sources.
        /// </summary>
        private async Task CreateShapesPickedRecursive(string parentId, DiagramShape childShape)
        {
            try
            {
                var ds = new DataSet();
                if (controlOrdersBrowser != null || ordersDepartmentBrowser != null || controlReceiptsBrowser != null || mode == 1)
                    ds = await request.GetPickedRecursiveWDOC(parentId);
                else
                    ds = await request.GetPickedRecursiveWDOD(parentId);

                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        string id = row["ID"].ToString();
                        string desc = row["DESCRIPTION"].ToString();

                        // Here the row's document is the source, so the arrow runs from its shape
                        // to the current one.
                        DiagramShape parentShape = CreateOrGetShape(id, desc);

                        if (!diagramControl.Items.Contains(parentShape))
                            diagramControl.Items.Add(parentShape);

                        // Σύνδεση από γονέα προς παιδί
                        diagramControl.Items.Add(CreateConnector(parentShape, childShape));

                        // The connector is drawn even when the source is the root, but the root is
                        // not expanded again, because AddShapes already walks it.
                        if (id != InvoiceID)
                        {
                            // Αναδρομή για παιδιά του παρόντος parent
                            await CreateShapesRecursive(id, parentShape);
                            await CreateShapesPickedRecursive(id, parentShape);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("CreateShapesRecursive", ex.ToString(), ex.Message);
                
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message.ToString(), "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        // Έλεγχος δεν υπάρχει ήδη το shape, αλλιώς δημιουργία του

        private DiagramShape CreateOrGetShape(string ID, string text)
        {
            // Lookup is by text, so a later call with the same text ignores its ID argument and
            // the shape's Tag keeps the first ID.
            if (createdShapes.ContainsKey(text))
            {
                return createdShapes[text];
            }

            var shape = new DiagramShape
            {
                Content = text,
                FontSize = 14,
                Shape = DevExpress.Diagram.Core.BasicShapes.Rectangle,
                Width = 160,
                Height = 85,
                Tag = ID
            };
            // Marking right-button presses handled stops them from reaching the diagram control.
            shape.PreviewMouseRightButtonDown += (s, e) => { e.Handled = true; };
            // Only new shapes subscribe, so a shared shape never gets the handler twice.
            shape.MouseDoubleClick += Shape_MouseDoubleClick;
            createdShapes[text] = shape;
            return shape;
        }

        /// <summary>
        /// Opens the double-clicked document, identified by the shape's Tag, in a main-window tab
        /// and closes this window.
        /// </summary>
        private async void Shape_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (sender is DiagramShape shape)
            {
                string ID = shape.Tag as string;

                try
                {
                    // With mode 2 the ID is looked up as a WDOD row and replaced by its WDOC ID;
                    // if no row is found, the original ID is kept.
                    if (mode == 2)
                    {
                        var dsTemp = await request.FillMobileCombobox("WDOCID", "WDOD where ID=" + ToSqlId(ID));
                        if (dsTemp != null && dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0)
                            ID = dsTemp.Tables[0].Rows[0][0].ToString();
                    }
                    string sqlId = ToSqlId(ID);
                    // The type function's result selects the details view: codes 06 and 07 open
                    // ReceiptDetails, anything else InvoiceDetails.
                    var ds = await request.FillMobileCombobox("[dbo].[GetFirstWDotType](" + sqlId + ")", "WDOC where ID=" + sqlId);
                    string Type = "01";
                    // The "01" default survives only when ds is null; an empty table makes Rows[0]
                    // throw, and the catch reports it.
                    if (ds != null)
                    {
                        Type = ds.Tables[0].Rows[0][0].ToString();
                    }
                    System.Type TabType = typeof(InvoiceDetails); // fallback default type
                    if (Type == "06" || Type == "07") TabType  = typeof(ReceiptDetails);

                    object instance;
                    // Constructor arguments follow the caller that opened this window. A window
                    // opened from ReceiptDetails, or from InvoiceDetails without a browser, falls
                    // to the two-argument form. Activator picks the constructor at run time, so a
                    // mismatch appears only as an exception caught below.
                    if (controlOrdersBrowser != null)
                    {
                        instance = Activator.CreateInstance(TabType, "WDOC", ID, parentWindow, "1", controlOrdersBrowser);
                    }
                    else if (ordersDepartmentBrowser != null)
                    {
                        instance = Activator.CreateInstance(TabType, "WDOC", ID, parentWindow, "1", ordersDepartmentBrowser);
                    }
                    else if (controlReceiptsBrowser != null)
                    {
                        instance = Activator.CreateInstance(TabType, "WDOC", ID, parentWindow, "1", controlReceiptsBrowser);
                    }
                    else if (invoiceDetails != null && invoiceDetails.controlOrderBrowser != null)
                    {
                        instance = Activator.CreateInstance(TabType, "WDOC", ID, parentWindow, "1", invoiceDetails.controlOrderBrowser);
                    }
                    else if (invoiceDetails != null && invoiceDetails.ordersDepartmentBrowser != null)
                    {
                        instance = Activator.CreateInstance(TabType, "WDOC", ID, parentWindow, "1", invoiceDetails.ordersDepartmentBrowser);
                    }
                    else
                    {
                        instance = Activator.CreateInstance(TabType, ID, parentWindow);
                    }
                    var tab = new TabModel("Παραστατικό:" + ID, DevExpress.Utils.DefaultBoolean.True, (UserControl)instance, "1");
                    // A tab with the same title is selected instead of the new one, whose instance
                    // is then dropped; opening document 42 while a Παραστατικό:42 tab exists just
                    // switches to that tab.
                    var found = false;
                    foreach (TabModel tabmodel in parentWindow.Tabs)
                    {
                        if (tabmodel.Title == "Παραστατικό:" + ID)
                        {
                            tab = tabmodel;
                            found = true;
                            break;
                        }
                    }
                    if (found)
                    {
                        parentWindow.tbcMain.SelectedItem = tab;
                    }
                    else
                    {
                        parentWindow.Tabs.Add(tab);
                        parentWindow.tbcMain.SelectedItem = tab;
                    }
                    // Reached only after a successful open; on error the window stays up.
                    Close();
                }
                catch (Exception ex)
                {
                    SetError.NewError("OpenDetailsBrowser", ex.ToString(), ex.Message);
                    DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message.ToString(), "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Reparses the ID as a 64-bit integer so only an integer literal is concatenated into
        /// query text, e.g. " 0042 " becomes "42". Non-numeric or out-of-range text throws
        /// FormatException or OverflowException, and a null ID throws on Trim, so bad IDs end in
        /// each caller's catch.
        /// </summary>
        private static string ToSqlId(string id)
        {
            return long.Parse(id.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        // Δημιουργία connector με βέλος από πηγή -> προορισμό
        private DiagramConnector CreateConnector(DiagramShape from, DiagramShape to)
        {
            // The from → to direction is the one DFS follows when coloring.
            var connector = new DiagramConnector
            {
                Type = DevExpress.Diagram.Core.ConnectorType.Straight,
                BeginItem = from,
                EndItem = to
            };
            return connector;
        }


        /// <summary>
        /// Both arguments are description texts, matching the createdShapes keys and the shape
        /// Content that DFS compares.
        /// </summary>
        private void ColorPaths(string rootId, string destinationId)
        {
            // Nothing is colored when either text has no shape, for example when the walks never
            // reached the final document.
            if (!createdShapes.ContainsKey(rootId) || !createdShapes.ContainsKey(destinationId)) return;

            var visited = new HashSet<string>();

            // Afterwards visited holds the destination and every shape from which a chain of
            // connectors reaches it.
            DFS(rootId, destinationId, visited);

            // Έλεγχος όλων γύρω από την ροή

            foreach (var kv in createdShapes)
            {
                var shape = kv.Value;

                // Every shape gets one of three styles. With arrows A→B→D and A→C and destination
                // D, visited is {D, B, A}: D gets the destination style, A and B light green, and
                // C light coral.
                if (kv.Key == destinationId)
                {
                    // Προορισμός
                    shape.BackgroundId = DevExpress.Diagram.Core.DiagramThemeColorId.Custom13;
                    shape.ForegroundId = DevExpress.Diagram.Core.DiagramThemeColorId.Custom01;
                    shape.Stroke = System.Windows.Media.Brushes.DarkGreen;
                }
                else if (visited.Contains(kv.Key))
                {
                    // Στο μονοπάτι
                    shape.Background = System.Windows.Media.Brushes.LightGreen;
                    shape.Stroke = System.Windows.Media.Brushes.DarkGreen;
                    shape.ForegroundId = DevExpress.Diagram.Core.DiagramThemeColorId.Custom01;
                }
                else if (!visited.Contains(kv.Key))
                {
                    // Εκτός μονοπατιού
                    shape.Background = System.Windows.Media.Brushes.LightCoral;
                    shape.Stroke = System.Windows.Media.Brushes.DarkRed;
                    shape.ForegroundId = DevExpress.Diagram.Core.DiagramThemeColorId.Custom01;
                }
            }
        }

        /// <summary>
        /// Returns whether destinationId can be reached from currentId along connector arrows,
        /// adding each node on such a path to visited. It does not stop at the first hit, so all
        /// branches are explored and every path is marked.
        /// </summary>
        private bool DFS(string currentId, string destinationId, HashSet<string> visited)
        {
            if (currentId == destinationId)
            {
                visited.Add(currentId);
                return true;
            }

            bool found = false;

            // Outgoing arrows are found by scanning every connector in the diagram and matching
            // the start shape's text with currentId, so each step costs a pass over all items.
            var childIds = diagramControl.Items.OfType<DiagramConnector>().Where(x => x.BeginItem is DiagramShape b && x.EndItem is DiagramShape e && b.Content.ToString() == currentId).ToList();

            foreach(var childId in childIds)
            {
                if (DFS((childId.EndItem as DiagramShape).Content.ToString(), destinationId, visited))
                {
                    // A node is marked only when one of its children reached the destination, so
                    // dead-end branches stay out of visited.
                    visited.Add(currentId);
                    found = true;
                }
            }

            return found;
        }
    }
}
