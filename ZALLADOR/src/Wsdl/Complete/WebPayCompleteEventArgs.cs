/*
 * Carry the outcome of the asynchronous initCompleteTransaction, authorize and queryShare
 * operations. Each keeps the call's result array beside the error, cancellation flag and user
 * state held by AsyncCompletedEventArgs.
 */
namespace ZALLADOR.Wsdl.Complete {
    using System;
    using System.ComponentModel;
    
    // Argumentos de los eventos asíncronos del proxy de Webpay Completa: cada uno lleva los
    // resultados de la llamada.
    
    public partial class initCompleteTransactionCompletedEventArgs : AsyncCompletedEventArgs {
        
        private object[] results;
        
        /// <summary>
        /// The constructors are internal, so only code in this assembly creates these arguments;
        /// the results array is kept by reference, not copied.
        /// </summary>
        internal initCompleteTransactionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
    }
    
    public partial class authorizeCompletedEventArgs : AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal authorizeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
    }
    
    public partial class queryShareCompletedEventArgs : AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal queryShareCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
    }
}
