using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace IDCardX.IDExpertSDK {
    [GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [WebServiceBindingAttribute(Name="IDProductionServiceSoap", Namespace="http://tempuri.org/")]
    public class IDProductionService : SoapHttpClientProtocol {
        
        private static string url;
        
        static IDProductionService() {
            // Read before the first base constructor runs: under Mono it swaps in the web
            // configuration system, which doesn't see the settings of an AppDomain that has no
            // entry assembly, such as a test runner's.
            url = ConfigurationManager.AppSettings["IDCardX.IDExpertSDK.IDProductionService"];
        }
        
        public IDProductionService() {
            this.Url = url;
        }
        
        [SoapDocumentMethodAttribute("http://tempuri.org/Cards", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public int Cards(string input, out string ResultText, out string ResultData) {
            object[] results = this.Invoke("Cards", new object[] {
                        input});
            ResultText = ((string)(results[1]));
            ResultData = ((string)(results[2]));
            return ((int)(results[0]));
        }
        
        [SoapDocumentMethodAttribute("http://tempuri.org/Fields", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public int Fields(string input, out string ResultText, out string ResultData) {
            object[] results = this.Invoke("Fields", new object[] {
                        input});
            ResultText = ((string)(results[1]));
            ResultData = ((string)(results[2]));
            return ((int)(results[0]));
        }
        
        [SoapDocumentMethodAttribute("http://tempuri.org/CardPreview", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public int CardPreview(string input, out string ResultText, out string ResultData) {
            object[] results = this.Invoke("CardPreview", new object[] {
                        input});
            ResultText = ((string)(results[1]));
            ResultData = ((string)(results[2]));
            return ((int)(results[0]));
        }
        
        [SoapDocumentMethodAttribute("http://tempuri.org/CardJob", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public int CardJob(string input, out string ResultText, out string ResultData) {
            object[] results = this.Invoke("CardJob", new object[] {
                        input});
            ResultText = ((string)(results[1]));
            ResultData = ((string)(results[2]));
            return ((int)(results[0]));
        }
        
        [SoapDocumentMethodAttribute("http://tempuri.org/ImagePreview", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public int ImagePreview(string input, out string ResultText, out string ResultData) {
            object[] results = this.Invoke("ImagePreview", new object[] {
                        input});
            ResultText = ((string)(results[1]));
            ResultData = ((string)(results[2]));
            return ((int)(results[0]));
        }
        
        [SoapDocumentMethodAttribute("http://tempuri.org/ImageCapture", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public int ImageCapture(string input, out string ResultText, out string ResultData) {
            object[] results = this.Invoke("ImageCapture", new object[] {
                        input});
            ResultText = ((string)(results[1]));
            ResultData = ((string)(results[2]));
            return ((int)(results[0]));
        }
    }
}
