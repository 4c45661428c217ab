/*
 * Gives the partial GalaxySynchronisation class an explicit public parameterless constructor that
 * performs no work of its own.
 */
using Oracle.ManagedDataAccess.Client;
using Newtonsoft.Json;
using RestSharp;
using SelreRa;
using System.Net.Mail;
using DevExpress.XtraReports.UI;
using System.Drawing.Printing;
using System.ServiceProcess;
using System.Drawing.Imaging;
using HtmlAgilityPack;

namespace TalriRel.Functions
{
    partial class GalaxySynchronisation
    {
        /// <summary>
        /// The body is empty, so constructing an instance runs no setup code here.
        /// </summary>
        public GalaxySynchronisation(){}
    }
}
