/*
 * Stores a named ticket print format: a string each for Datamax, Boca and BocaOpcional, each
 * paired with a matching image string, plus a LastModified timestamp.
 */
namespace ZALLADOR.Objetos
{
    using System;

    public partial class FormatoBoleto : Base
    {
        public string Nombre
        {
            get;
            set;
        }

        public string Datamax
        {
            get;
            set;
        }

        public string Boca
        {
            get;
            set;
        }

        public string BocaOpcional
        {
            get;
            set;
        }

        public string ImagenDatamax
        {
            get;
            set;
        }

        public string ImagenBoca
        {
            get;
            set;
        }

        public string ImagenBocaOpcional
        {
            get;
            set;
        }

        /// <summary>
        /// LastModified is a plain settable value; nothing here updates it when other properties
        /// change.
        /// </summary>
        public DateTime LastModified
        {
            get;
            set;
        }
    }
}
