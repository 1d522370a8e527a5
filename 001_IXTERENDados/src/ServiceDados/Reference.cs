/*
 * Defines the data contracts exchanged with a WCF data service: an error record, the connection
 * parameters a request carries, and a holder for an array of key values. Each class keeps
 * unrecognized members in ExtensionData, so data from a newer contract survives a round trip. Each
 * setter raises PropertyChanged only when the stored value changes. The contract Name and
 * Namespace on each class must match the service's, or the members will not bind on the wire.
 */
namespace IXTEREN.Dados.ServiceDados {
    using System.Runtime.Serialization;
    using System;
    
 
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ErroWCF", Namespace="http://schemas.datacontract.org/2004/07/IXTEREN.Dados.WCF")]
    [System.SerializableAttribute()]
    public partial class ErroWCF : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// This field is excluded from [Serializable] binary serialization. The data contract
        /// serializer reaches it through the ExtensionData property instead.
        /// </summary>
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// Marked optional so that binary-serialized data lacking this field still deserializes,
        /// leaving the default DateTime.
        /// </summary>
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MensagemField;
        
        /// <summary>
        /// Hidden from design-time property grids. The serializer fills it with members that this
        /// contract does not declare and writes them back out when serializing.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// DateTime is compared by value with Equals, so assigning the same instant again raises no
        /// event.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime Data {
            get {
                return this.DataField;
            }
            set {
                if ((this.DataField.Equals(value) != true)) {
                    this.DataField = value;
                    this.RaisePropertyChanged("Data");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Mensagem {
            get {
                return this.MensagemField;
            }
            set {
                // Strings are compared by reference, not by content. Assigning an equal but
                // distinct string instance still raises PropertyChanged, while assigning the very
                // same instance does not.
                if ((object.ReferenceEquals(this.MensagemField, value) != true)) {
                    this.MensagemField = value;
                    this.RaisePropertyChanged("Mensagem");
                }
            }
        }
        
        /// <summary>
        /// Raised with the property's name after a setter stores a new value. Subscribers attached
        /// after a value is set see no event for it.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            // Copying the handler to a local first means that a subscriber removed between the
            // null check and the call cannot cause a null invocation.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Parametros", Namespace="http://schemas.datacontract.org/2004/07/IXTEREN.Dados.WCF")]
    [System.SerializableAttribute()]
    public partial class Parametros : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// Every member here is optional. A payload that omits one leaves strings null and TimeOut
        /// at 0.
        /// </summary>
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodigoBackField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodigoInstalacaoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SistemaField;
        
        /// <summary>
        /// Because this is an int, an absent timeout arrives as 0 rather than null, so 0 cannot be
        /// told apart from "not sent".
        /// </summary>
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int TimeOutField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TipoBaseField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TiposDeRecuperacaoParametrosBaseField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TpCliDBField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CodigoBack {
            get {
                return this.CodigoBackField;
            }
            set {
                if ((object.ReferenceEquals(this.CodigoBackField, value) != true)) {
                    this.CodigoBackField = value;
                    this.RaisePropertyChanged("CodigoBack");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CodigoInstalacao {
            get {
                return this.CodigoInstalacaoField;
            }
            set {
                if ((object.ReferenceEquals(this.CodigoInstalacaoField, value) != true)) {
                    this.CodigoInstalacaoField = value;
                    this.RaisePropertyChanged("CodigoInstalacao");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Sistema {
            get {
                return this.SistemaField;
            }
            set {
                if ((object.ReferenceEquals(this.SistemaField, value) != true)) {
                    this.SistemaField = value;
                    this.RaisePropertyChanged("Sistema");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TimeOut {
            get {
                return this.TimeOutField;
            }
            set {
                // A value-type comparison through Equals, unlike the reference checks used by the
                // string properties of this class.
                if ((this.TimeOutField.Equals(value) != true)) {
                    this.TimeOutField = value;
                    this.RaisePropertyChanged("TimeOut");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TipoBase {
            get {
                return this.TipoBaseField;
            }
            set {
                if ((object.ReferenceEquals(this.TipoBaseField, value) != true)) {
                    this.TipoBaseField = value;
                    this.RaisePropertyChanged("TipoBase");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TiposDeRecuperacaoParametrosBase {
            get {
                return this.TiposDeRecuperacaoParametrosBaseField;
            }
            set {
                // Like every string setter here, this raises the event on a new instance even if
                // its text is unchanged.
                if ((object.ReferenceEquals(this.TiposDeRecuperacaoParametrosBaseField, value) != true)) {
                    this.TiposDeRecuperacaoParametrosBaseField = value;
                    this.RaisePropertyChanged("TiposDeRecuperacaoParametrosBase");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TpCliDB {
            get {
                return this.TpCliDBField;
            }
            set {
                if ((object.ReferenceEquals(this.TpCliDBField, value) != true)) {
                    this.TpCliDBField = value;
                    this.RaisePropertyChanged("TpCliDB");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Chaves", Namespace="http://schemas.datacontract.org/2004/07/IXTEREN.Dados.WCF")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Parametros))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Data.ParameterDirection[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VersaoSql))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(object[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ErroWCF))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Data.DbType[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Data.DbType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Data.ParameterDirection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.DBNull))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(string[]))]
    public partial class Chaves : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// Valor is an untyped array, so every runtime type an element may hold must be declared
        /// with KnownType on the class. Serializing an element of an undeclared type fails.
        /// </summary>
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object[] ValorField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// The array is compared by reference. Changing an element inside the current array raises
        /// no event; only assigning a different array does.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object[] Valor {
            get {
                return this.ValorField;
            }
            set {
                if ((object.ReferenceEquals(this.ValorField, value) != true)) {
                    this.ValorField = value;
                    this.RaisePropertyChanged("Valor");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Each class carries its own event and raiser, with no shared base class, so a change to
        /// this pattern must be repeated in all three classes.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
