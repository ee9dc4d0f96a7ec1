namespace weldavik.format.external.bcf.protocol.xml.schema.v21 {
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.SerializableAttribute()]
    public enum BitmapFormat {
        
        /// <remarks/>
        PNG,
        
        /// <remarks/>
        JPG,
    }
}
