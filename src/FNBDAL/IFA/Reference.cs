namespace FNBDAL.IFA {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void GetPOSMasterCompletedEventHandler(object sender, GetPOSMasterCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void GetSalesDataCompletedEventHandler(object sender, GetSalesDataCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void UpdateSalesDataCompletedEventHandler(object sender, UpdateSalesDataCompletedEventArgs e);
}
