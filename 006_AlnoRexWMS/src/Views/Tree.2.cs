/*
 * Turns a tree DataTable into a flat list of Node objects linked by ParentID, and picks an icon
 * for each node type. Rows of type "Package" are dropped. Rows with no parent all get the same
 * freshly made GUID as ParentID, so they share one parent that no row has as its ID.
 */
using DevExpress.Xpf.Core;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Data;
using System.Windows.Media.Imaging;

namespace AlnoRexWMS.Views
{
    public static class Tree
    {
        public static List<Node> GetNodes(DataTable dttree)
        {
            List<Node> ItemNodes = new List<Node>();
            // One GUID is made per call and used as the shared parent of all top-level rows, so it
            // differs between calls.
            string parentID = System.Guid.NewGuid().ToString();

            foreach (DataRow row in dttree.Rows)
            {
                if (row["Type"].ToString() == "Package")
                    continue;
                // isItem is true when STOID is not empty. ITEMS goes through float.Parse with the
                // current culture, so an empty or non-numeric value throws out of GetNodes.
                ItemNodes.Add(new Node { ID = row["ID"].ToString(), ParentID = string.IsNullOrEmpty(row["ParentID"].ToString()) ? parentID : row["ParentID"].ToString(), Code = row["Code"].ToString(), Quantity = float.Parse(row["ITEMS"].ToString()), Type = row["Type"].ToString(), Image = GetImageFile(row["Type"].ToString()), StoID = row["STOID"].ToString(), isItem = !string.IsNullOrEmpty(row["STOID"].ToString()), Notes = row["Notes"].ToString(), Description = row["Descr"].ToString() });
            }


            return ItemNodes;
        }
        /// <summary>
        /// Maps a type code to an icon in the application's resources. The three pallet kinds share
        /// one image, and an unknown code returns null. If an image fails to load, the error is
        /// shown in a message box and null is returned.
        /// </summary>
        public static BitmapImage GetImageFile(string code)
        {
            try
            {
                BitmapImage image = null;

                switch (code)
                {
                    case "Pallet":
                    case "BluePallet":
                    case "EuroPallet":
                        image = new BitmapImage(new System.Uri("pack://application:,,,/AlnoRexWMS;component/Icons/palette.png"));
                        break;

                    case "Box":
                        image = new BitmapImage(new System.Uri("pack://application:,,,/AlnoRexWMS;component/Icons/box.png"));
                        break;
                    case "Product":
                        image = new BitmapImage(new System.Uri("pack://application:,,,/AlnoRexWMS;component/Icons/Check.png"));
                        break;
                    case "Bag":
                        image = new BitmapImage(new System.Uri("pack://application:,,,/AlnoRexWMS;component/Icons/bag.png"));
                        break;
                    default:
                        break;
                }
                return image;
            }
            catch (System.Exception ex)
            {

                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                return null;
            }
        }
    }
}
