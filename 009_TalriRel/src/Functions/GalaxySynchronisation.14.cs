using Oracle.ManagedDataAccess.Client;
using Oracle.ManagedDataAccess.Types;
using Newtonsoft.Json;
using RestSharp;
using SelreRa;
using System.Net.Mail;
using DevExpress.XtraReports.UI;
using System.Drawing.Printing;
using System.ServiceProcess;
using Ghostscript.NET.Rasterizer;
using Ghostscript.NET;
using SelreRa.Word;
using System.Drawing.Imaging;
using HtmlAgilityPack;
using DevExpress.Printing;

namespace TalriRel.Functions
{
    partial class GalaxySynchronisation
    {
        /// <summary>
        /// This parameterless constructor runs no code of its own, so anything an instance needs
        /// must be prepared elsewhere before use.
        /// </summary>
        public GalaxySynchronisation(){}
    }
}
