namespace ZALLADOR.Objetos
{
    /// <summary>
    /// Image banner, optionally tied to a category.
    /// </summary>
    public class Banner
    {
        public string Imagen { get; set; }

        /// <summary>
        /// Zero means the banner is not tied to any category.
        /// </summary>
        public int CategoriaID { get; set; } = 0;//0 o null cuando no aplica categoria..!!!!! 
    }
}
