using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace IDCardX.IDExpertSDK {
    [GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [DesignerCategoryAttribute("code")]
    [DebuggerStepThroughAttribute()]
    public class CardPreviewCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        
        internal CardPreviewCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
        
        public string ResultText {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
        
        public string ResultData {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[2]));
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [DesignerCategoryAttribute("code")]
    [DebuggerStepThroughAttribute()]
    public class FieldsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        
        internal FieldsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
        
        public string ResultText {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
        
        public string ResultData {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[2]));
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [DesignerCategoryAttribute("code")]
    [DebuggerStepThroughAttribute()]
    public class SystemStatusCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        
        internal SystemStatusCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
        
        public string ResultText {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
        
        public string ResultData {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[2]));
            }
        }
    }
} 
