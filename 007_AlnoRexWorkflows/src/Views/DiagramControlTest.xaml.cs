/*
 * Builds a fixed demo diagram of four rectangle shapes joined by three straight connectors, 1 to
 * 2, 1 to 3 and 3 to 4, and arranges them with a tree layout. Each shape carries its ID in Tag,
 * and double-clicking a shape shows that ID and its text in a message box.
 */
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Diagram;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRexWorkflows.Views
{
    /// <summary>
    /// Interaction logic for DiagramControlTest.xaml
    /// </summary>
    public partial class DiagramControlTest : UserControl
    {
        public DiagramControlTest(MainWindow parentWindow)
        {
            InitializeComponent();
            AddShapes();
        }

        void AddShapes()
        {
            DiagramShape order1 = CreateShape("1","Παραγγελία 1");
            DiagramShape order2 = CreateShape("2", "Παραγγελία 2");
            DiagramShape order3 = CreateShape("3", "Παραγγελία 3");
            DiagramShape order4 = CreateShape("4", "Παραγγελία 4");

            diagramControl.Items.Add(order1);
            diagramControl.Items.Add(order2);
            diagramControl.Items.Add(order3);
            diagramControl.Items.Add(order4);

            diagramControl.Items.Add(CreateConnector(order1, order2));
            diagramControl.Items.Add(CreateConnector(order1, order3));
            diagramControl.Items.Add(CreateConnector(order3, order4));


            // Zoom out so the graph fits in the screen
            diagramControl.ZoomFactor = 0.65;
            // The layout runs after all shapes and connectors are added, so it arranges the whole
            // graph, with shape 1 as its only root.
            diagramControl.ApplyTreeLayout();
        }

        DiagramShape CreateShape(string ID, string text)
        {
            var item = new DiagramShape() { Content = text, 
                FontSize=16,
                Shape = BasicShapes.Rectangle, 
                Width = 120, 
                Height = 60,
                Tag = ID
            };
            // Marking the right-button press handled in the preview phase stops it from reaching
            // right-button handlers that ignore handled events.
            item.PreviewMouseRightButtonDown += (s, e) => e.Handled = true;

            item.MouseDoubleClick += Shape_MouseDoubleClick;

            return item;

        }

        private void Shape_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var clickedShape = sender as DiagramShape;
            if (clickedShape != null)
            {
                // CreateShape stored the ID as a string in Tag, so the cast returns it; a Tag of
                // any other type would give null and show an empty ID.
                var id = clickedShape.Tag as string;
                MessageBox.Show($"Double clicked shape with ID: {id} and Content: {clickedShape.Content}");
            }
        }

        DiagramConnector CreateConnector(DiagramShape from, DiagramShape to)
        {
            // Each connector references the shape objects themselves as BeginItem and EndItem
            // rather than fixed points.
            return new DiagramConnector()
            {
                Type = ConnectorType.Straight,
                BeginItem = from,
                EndItem = to
            };
        }
    }
}
