/*
 * Calls the production web service over SOAP. Each operation is a method that passes its operation
 * name and an argument array to the inherited Invoke, then casts the first element of the returned
 * array to the operation's result type. Each operation also has a Begin/End pair for asynchronous
 * use, and the End call must get the IAsyncResult that the matching Begin returned. Url, which the
 * constructor sets, decides where every call goes.
 */
namespace MILEDEX.ServiceGUI_Iscus.cmawebservices2 {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    /// <summary>
    /// SOAP client for the production web service; every call goes to the Url read from its setting
    /// file when the instance is made.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ProductionService_IscusNGSoap", Namespace="http://webservices.example/IscusNG/production")]
    public class ProductionService_IscusNG : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// This is a rooted path, so the file is found the same way whatever the working directory
        /// is. Only its first line is used.
        /// </summary>
        private const string URL_SETTING_PATH = @"\NAND Store\MCU\ProductionServiceUrl.txt";

        /// <summary>
        /// The endpoint is the first line of the setting file; without the file it is the production
        /// server's address.
        /// </summary>
        public ProductionService_IscusNG() {
            // The default is assigned before the file is read, so it remains the Url when the file
            // cannot be opened or read.
            this.Url = "http://productionservices.example/Production_WS/ProductionWS_ISCUS_II/Production.asmx";
            try {
                using (System.IO.StreamReader sr = new System.IO.StreamReader(URL_SETTING_PATH)) {
                    // ReadLine does not trim, so any spaces on the first line become part of the
                    // Url.
                    this.Url = sr.ReadLine();
                }
            }
            catch {
            }
        }
        
        /// <summary>
        /// Document/literal wrapped style: the request is an element named after the operation in
        /// the service namespace, and the result comes back wrapped in a response element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.example/IscusNG/production/ProductionActive", RequestNamespace="http://webservices.example/IscusNG/production", ResponseNamespace="http://webservices.example/IscusNG/production", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ProductionActive() {
            // Invoke blocks until the response arrives. A SOAP fault from the server is raised as
            // an exception, so nothing is returned in that case. An operation with no parameters
            // sends an empty argument array.
            object[] results = this.Invoke("ProductionActive", new object[0]);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// This starts the same call without blocking. The callback runs when the call completes,
        /// and asyncState is handed back through the IAsyncResult.
        /// </summary>
        public System.IAsyncResult BeginProductionActive(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ProductionActive", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// If the call has not finished, this waits for it. An error from the call is thrown here,
        /// not from Begin.
        /// </summary>
        public bool EndProductionActive(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.example/IscusNG/production/GetTime", RequestNamespace="http://webservices.example/IscusNG/production", ResponseNamespace="http://webservices.example/IscusNG/production", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.DateTime GetTime() {
            object[] results = this.Invoke("GetTime", new object[0]);
            // The service's dateTime value is deserialized into a DateTime before the cast.
            return ((System.DateTime)(results[0]));
        }
        
        public System.IAsyncResult BeginGetTime(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTime", new object[0], callback, asyncState);
        }
        
        public System.DateTime EndGetTime(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.DateTime)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.example/IscusNG/production/GetMachineIdentifier", RequestNamespace="http://webservices.example/IscusNG/production", ResponseNamespace="http://webservices.example/IscusNG/production", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetMachineIdentifier(string serialNo) {
            // The argument's position in the array must match the parameter order that the service
            // expects for this operation.
            object[] results = this.Invoke("GetMachineIdentifier", new object[] {
                        serialNo});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetMachineIdentifier(string serialNo, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetMachineIdentifier", new object[] {
                        serialNo}, callback, asyncState);
        }
        
        public string EndGetMachineIdentifier(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.example/IscusNG/production/UploadDBPart", RequestNamespace="http://webservices.example/IscusNG/production", ResponseNamespace="http://webservices.example/IscusNG/production", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UploadDBPart([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] xmlArray) {
            object[] results = this.Invoke("UploadDBPart", new object[] {
                        xmlArray});
            // The string the service returns is passed back unchanged and not interpreted here.
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginUploadDBPart(byte[] xmlArray, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UploadDBPart", new object[] {
                        xmlArray}, callback, asyncState);
        }
        
        public string EndUploadDBPart(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.example/IscusNG/production/CheckIfMachineIsSubmitted", RequestNamespace="http://webservices.example/IscusNG/production", ResponseNamespace="http://webservices.example/IscusNG/production", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CheckIfMachineIsSubmitted(string serialNo) {
            // Like GetMachineIdentifier, this sends the serial number as the only argument and
            // returns the service's string reply unchanged.
            object[] results = this.Invoke("CheckIfMachineIsSubmitted", new object[] {
                        serialNo});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginCheckIfMachineIsSubmitted(string serialNo, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CheckIfMachineIsSubmitted", new object[] {
                        serialNo}, callback, asyncState);
        }
        
        public string EndCheckIfMachineIsSubmitted(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.example/IscusNG/production/DebugWriteError", RequestNamespace="http://webservices.example/IscusNG/production", ResponseNamespace="http://webservices.example/IscusNG/production", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DebugWriteError(string errorLine) {
            // The operation returns nothing, so the result array from Invoke is discarded. A fault
            // still surfaces as an exception.
            this.Invoke("DebugWriteError", new object[] {
                        errorLine});
        }
        
        public System.IAsyncResult BeginDebugWriteError(string errorLine, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DebugWriteError", new object[] {
                        errorLine}, callback, asyncState);
        }
        
        /// <summary>
        /// Even with no result, End must still be called to complete the call and to surface any
        /// error it raised.
        /// </summary>
        public void EndDebugWriteError(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.example/IscusNG/production/TestSave", RequestNamespace="http://webservices.example/IscusNG/production", ResponseNamespace="http://webservices.example/IscusNG/production", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string TestSave(string testSerial) {
            // The test serial is the only argument, and the reply string is returned as the
            // service sent it.
            object[] results = this.Invoke("TestSave", new object[] {
                        testSerial});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginTestSave(string testSerial, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("TestSave", new object[] {
                        testSerial}, callback, asyncState);
        }
        
        /// <summary>
        /// As with the other End methods, the IAsyncResult must come from BeginTestSave on this
        /// same instance.
        /// </summary>
        public string EndTestSave(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}
