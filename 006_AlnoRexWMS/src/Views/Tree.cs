/*
 * Turns a DataTable of tree rows into a flat list of Node objects whose ID and ParentID describe a
 * hierarchy. Rows of type "Package" are skipped, and each remaining row gets an icon chosen by its
 * type. Rows with an empty ParentID all receive one random GUID, created once per call, as a
 * shared parent value.
 */
using DevExpress.Xpf.Core;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Windows;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Media;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// One entry of the tree list. Only isItem raises PropertyChanged when set; the other
    /// properties notify nothing.
    /// </summary>
    public class Node
    {
        public string ID { get; set; }
        public string ParentID { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string Type { get; set; }
        /// <summary>
        /// Filled from the ITEMS column, parsed as float.
        /// </summary>
        public float Quantity { get; set; }
        public string StoID { get; set; }
        public string Notes { get; set; }
        public string Outline { get; set; }
        public string ParentIndex { get; set; }
        public BitmapImage Image { get; set; }
        #region NotifyPropertyChanged
        public bool _isItem { get; set; }
        /// <summary>
        /// GetNodes sets this to true when the row has a STOID.
        /// </summary>
        public bool isItem
        {
            get { return _isItem; }
            set { _isItem = value; OnPropertyChanged("isItem"); }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when a handler is attached.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
    public static class Tree
    {
        /// <summary>
        /// Needs the columns Type, ID, ParentID, Code, ITEMS, STOID, Notes and Descr. A missing
        /// column or an ITEMS value that float.Parse cannot read throws, and nothing here catches
        /// it.
        /// </summary>
        public static List<Node> GetNodes(DataTable dttree)
        {
            List<Node> NodesList = new List<Node>();

            // One GUID per call is the common parent of all top-level rows, so every empty
            // ParentID in one table maps to the same value, while a second call gets a different
            // one.
            string GUID = Guid.NewGuid().ToString();

            foreach (DataRow row in dttree.Rows)
            {
                // Package rows produce no node, but their children keep a ParentID that points at
                // the skipped row's ID.
                if (row["Type"].ToString() == "Package")
                {
                    continue;
                }
                else
                {
                    NodesList.Add(new Node
                    {
                        ID = row["ID"].ToString(),
                        ParentID = string.IsNullOrEmpty(row["ParentID"].ToString()) ? GUID : row["ParentID"].ToString(),
                        Code = row["Code"].ToString(),
                        Quantity = float.Parse(row["ITEMS"].ToString()),
                        Type = row["Type"].ToString(),
                        Image = GetImageFile(row["Type"].ToString()),
                        StoID = row["STOID"].ToString(),
                        isItem = string.IsNullOrEmpty(row["STOID"].ToString()) ? false : true,
                        Notes = row["Notes"].ToString(),
                        Description = row["Descr"].ToString()

                    });
                }



            }
            return NodesList;
        }

        /// <summary>
        /// Maps a row type to an embedded icon through pack URIs; the three pallet types share one
        /// image, and any other code, including null, returns null. A failure while loading an
        /// image is shown in a message box and also returns null.
        /// </summary>
        public static BitmapImage GetImageFile(string code)
        {
            try {
                BitmapImage img = null;
                switch (code)
                {
                    case "Pallet":
                    case "BluePallet":
                    case "EuroPallet":
                        img = new BitmapImage(new Uri(@"pack://application:,,,/AlnoRexWMS;component/Icons/palette.png"));
                        break;
                    case "Box":
                        img = new BitmapImage(new Uri(@"pack://application:,,,/AlnoRexWMS;component/Icons/box.png"));
                        break;
                    case "Product":
                        img = new BitmapImage(new Uri(@"pack://application:,,,/AlnoRexWMS;component/Icons/Check.png"));
                        break;
                    case "Bag":
                        img = new BitmapImage(new Uri(@"pack://application:,,,/AlnoRexWMS;component/Icons/bag.png"));
                        break;
                }
                return img;
            }
            catch (Exception ex)
            { DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error); return null; }
        }

        
    }
   
}
