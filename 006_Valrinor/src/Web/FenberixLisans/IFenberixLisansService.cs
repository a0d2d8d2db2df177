namespace Valrinor.Web.FenberixLisans {
    using System;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="FenberixLisans.IFenberixLisansService")]
    public interface IFenberixLisansService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFenberixLisansService/LicenseControl", ReplyAction="http://tempuri.org/IFenberixLisansService/LicenseControlResponse")]
        Valrinor.Web.FenberixLisans.Result LicenseControl(string customerName, string password, string applicationCode, string macAddress, string hddNo, string description, string localIP, string externalIP, string machineName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFenberixLisansService/LicenseControl", ReplyAction="http://tempuri.org/IFenberixLisansService/LicenseControlResponse")]
        System.Threading.Tasks.Task<Valrinor.Web.FenberixLisans.Result> LicenseControlAsync(string customerName, string password, string applicationCode, string macAddress, string hddNo, string description, string localIP, string externalIP, string machineName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFenberixLisansService/LicenseControlDate", ReplyAction="http://tempuri.org/IFenberixLisansService/LicenseControlDateResponse")]
        Valrinor.Web.FenberixLisans.Result LicenseControlDate(string customerName, string password, string applicationCode, string macAddress, string hddNo, string description, string localIP, string externalIP, string machineName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFenberixLisansService/LicenseControlDate", ReplyAction="http://tempuri.org/IFenberixLisansService/LicenseControlDateResponse")]
        System.Threading.Tasks.Task<Valrinor.Web.FenberixLisans.Result> LicenseControlDateAsync(string customerName, string password, string applicationCode, string macAddress, string hddNo, string description, string localIP, string externalIP, string machineName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFenberixLisansService/VersionControl", ReplyAction="http://tempuri.org/IFenberixLisansService/VersionControlResponse")]
        Valrinor.Web.FenberixLisans.VersionResult VersionControl(string applicationCode, string versionNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFenberixLisansService/VersionControl", ReplyAction="http://tempuri.org/IFenberixLisansService/VersionControlResponse")]
        System.Threading.Tasks.Task<Valrinor.Web.FenberixLisans.VersionResult> VersionControlAsync(string applicationCode, string versionNumber);
    }
}
