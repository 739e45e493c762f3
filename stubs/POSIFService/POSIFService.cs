// REPLACEMENT for the outlets' POS interface web service (/IFWebService/POSIF.asmx), an outside
// server that cannot be had here. Started as `mono POSIFService.exe PORT`, it serves
// POST http://127.0.0.1:PORT/IFWebService/POSIF.asmx and answers GetPOSMaster, GetSalesData and
// UpdateSalesData as SOAP 1.1 (document/literal, namespace http://tempuri.org/). The outlet's POS
// database that ConnString names is here a DataSet XML file at that path, with the tables
// POSMaster and POSSale (outlet_id, sale_date, transferred Y/N, ...). A file that cannot be read
// answers a SOAP fault.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace POSIFService
{
    public static class Program
    {
        private const string FsSoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace FxTempuri = "http://tempuri.org/";

        // The POSSale rows that the last GetSalesData handed out, by file and outlet.
        private static readonly Dictionary<string, List<int>> FdHandedOut = new Dictionary<string, List<int>>();

        public static void Main(string[] LsArgs)
        {
            HttpListener LobjListener = new HttpListener();
            LobjListener.Prefixes.Add("http://127.0.0.1:" + LsArgs[0] + "/IFWebService/");
            LobjListener.Start();
            Console.WriteLine("POSIF listening on 127.0.0.1:" + LsArgs[0]);
            while (true)
            {
                HttpListenerContext LobjContext = LobjListener.GetContext();
                string LsResponse;
                try
                {
                    XElement LxCall = XDocument.Load(LobjContext.Request.InputStream)
                        .Root.Element(XName.Get("Body", FsSoapNs)).Elements().First();
                    LsResponse = Respond(LxCall.Name.LocalName, Answer(LxCall), (string)LxCall.Element(FxTempuri + "LsStatusMsg"));
                    LobjContext.Response.StatusCode = 200;
                }
                catch (Exception LobjException)
                {
                    LsResponse = Fault(LobjException.Message);
                    LobjContext.Response.StatusCode = 500;
                }
                byte[] LbBody = Encoding.UTF8.GetBytes(LsResponse);
                LobjContext.Response.ContentType = "text/xml; charset=utf-8";
                LobjContext.Response.OutputStream.Write(LbBody, 0, LbBody.Length);
                LobjContext.Response.Close();
            }
        }

        private static DataSet Answer(XElement LxCall)
        {
            string LsConnString = (string)LxCall.Element(FxTempuri + "LsConnString");
            DataSet LdsPOS = new DataSet();
            LdsPOS.ReadXml(LsConnString);
            DataTable LdtSale = LdsPOS.Tables["POSSale"];
            string LsOutletId = (string)LxCall.Element(FxTempuri + "LsOutletId");
            string LsKey = LsConnString + "|" + LsOutletId;
            List<int> LlstRows;
            switch (LxCall.Name.LocalName)
            {
                case "GetPOSMaster":
                    return Rows(LdsPOS.Tables["POSMaster"], null);
                case "GetSalesData":
                    string[] LsRange = LxCall.Element(FxTempuri + "LsXmlData").Elements().Select(e => e.Value).ToArray();
                    DateTime LdtFrom = DateTime.Parse(LsRange[0], CultureInfo.InvariantCulture);
                    DateTime LdtTo = DateTime.Parse(LsRange[1], CultureInfo.InvariantCulture);
                    LlstRows = new List<int>();
                    for (int LiRow = 0; LdtSale != null && LiRow < LdtSale.Rows.Count; LiRow++)
                    {
                        DataRow LdrSale = LdtSale.Rows[LiRow];
                        DateTime LdtSaleDate = DateTime.Parse(LdrSale["sale_date"].ToString(), CultureInfo.InvariantCulture);
                        if (LdrSale["outlet_id"].ToString() == LsOutletId && LdrSale["transferred"].ToString() == "N"
                            && LdtSaleDate >= LdtFrom && LdtSaleDate <= LdtTo)
                        {
                            LlstRows.Add(LiRow);
                        }
                    }
                    FdHandedOut[LsKey] = LlstRows;
                    return Rows(LdtSale, LlstRows);
                case "UpdateSalesData":
                    if (!FdHandedOut.TryGetValue(LsKey, out LlstRows)) LlstRows = new List<int>();
                    foreach (int LiRow in LlstRows) LdtSale.Rows[LiRow]["transferred"] = "Y";
                    LdsPOS.WriteXml(LsConnString);
                    FdHandedOut.Remove(LsKey);
                    return Rows(LdtSale, LlstRows);
            }
            throw new InvalidOperationException("POSIF has no method " + LxCall.Name.LocalName);
        }

        /// <summary>A DataSet holding the given rows of the table (all with LlstRows null), or null when there are none.</summary>
        private static DataSet Rows(DataTable LdtSource, List<int> LlstRows)
        {
            if (LdtSource == null) return null;
            DataTable LdtResult = LdtSource.Clone();
            foreach (int LiRow in LlstRows ?? Enumerable.Range(0, LdtSource.Rows.Count).ToList()) LdtResult.ImportRow(LdtSource.Rows[LiRow]);
            if (LdtResult.Rows.Count == 0) return null;
            DataSet LdsResult = new DataSet();
            LdsResult.Tables.Add(LdtResult);
            return LdsResult;
        }

        private static string Respond(string LsMethod, DataSet LdsResult, string LsStatusMsg)
        {
            StringBuilder LsbResponse = new StringBuilder();
            using (XmlWriter LobjWriter = XmlWriter.Create(LsbResponse, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                LobjWriter.WriteStartElement("soap", "Envelope", FsSoapNs);
                LobjWriter.WriteStartElement("soap", "Body", FsSoapNs);
                LobjWriter.WriteStartElement(LsMethod + "Response", FxTempuri.NamespaceName);
                if (LdsResult != null)
                {
                    LobjWriter.WriteStartElement(LsMethod + "Result", FxTempuri.NamespaceName);
                    ((IXmlSerializable)LdsResult).WriteXml(LobjWriter);
                    LobjWriter.WriteEndElement();
                }
                LobjWriter.WriteElementString("LsStatusMsg", FxTempuri.NamespaceName, LsStatusMsg);
                LobjWriter.WriteEndDocument();
            }
            return LsbResponse.ToString();
        }

        private static string Fault(string LsMessage)
        {
            return new XElement(XName.Get("Envelope", FsSoapNs), new XAttribute(XNamespace.Xmlns + "soap", FsSoapNs),
                new XElement(XName.Get("Body", FsSoapNs), new XElement(XName.Get("Fault", FsSoapNs),
                    new XElement("faultcode", "soap:Server"), new XElement("faultstring", LsMessage)))).ToString();
        }
    }
}
