using System;
using System.Configuration;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;

namespace ZALLADOR.Model
{
    /// <summary>
    /// Sube las imágenes del montaje (eventos, zonas, secciones, recintos, banners...) al
    /// almacenamiento de blobs de Azure, de donde las leen las páginas y los correos por URL
    /// pública (por ejemplo pathimageevent + "42_360_182.jpeg").
    /// </summary>
    public static class CdnImages
    {
        #region Subir imágenes
        /// <summary>
        /// Sube la imagen al contenedor AzureImagesContainer como "carpeta/id_ancho_alto.jpeg",
        /// redimensionada a ancho x alto, o como "carpeta/id.jpeg" tal cual llega cuando no se
        /// dan medidas. Con UseAzureStorage en false la escribe bajo path (la raíz del sitio), en
        /// images/carpeta/. Una imagen vacía no se sube: es la de un registro sin imagen (un
        /// System.Data.Linq.Binary hecho de un byte[] null queda vacío, no null).
        /// </summary>
        /// <param name="path">Raíz del sitio en disco (solo sin Azure)</param>
        /// <param name="carpeta">Carpeta de la imagen: Evento, Zona, Seccion, Recinto...</param>
        /// <param name="imagen">Bytes de la imagen</param>
        /// <param name="fecha">Fecha de modificación, guardada en los metadatos del blob</param>
        /// <param name="id">ID del registro dueño de la imagen</param>
        public static void UploadToCdn(string path, string carpeta, byte[] imagen, string fecha, int id, int? width = null, int? height = null)
        {
            if (imagen.Length == 0)
                return;
            string nombre = (width.HasValue && height.HasValue)
                ? string.Format("{0}_{1}_{2}.jpeg", id, width.Value, height.Value)
                : string.Format("{0}.jpeg", id);
            byte[] contenido = (width.HasValue && height.HasValue) ? Redimensionar(imagen, width.Value, height.Value) : imagen;

            if (Convert.ToBoolean(ConfigurationManager.AppSettings["UseAzureStorage"]))
            {
                Subir(ConfigurationManager.AppSettings["AzureImagesContainer"], carpeta + "/" + nombre, contenido, fecha);
            }
            else
            {
                string directorio = System.IO.Path.Combine(path, "images", carpeta);
                Directory.CreateDirectory(directorio);
                File.WriteAllBytes(System.IO.Path.Combine(directorio, nombre), contenido);
            }
        }

        /// <summary>
        /// Sube la imagen sin cambios al contenedor dado como "carpeta_id.jpeg", por ejemplo
        /// imagesvideos/authorimage_7.jpeg.
        /// </summary>
        public static void UploadToblob(string contenedor, string carpeta, byte[] imagen, string fecha, int id)
        {
            Subir(contenedor, string.Format("{0}_{1}.jpeg", carpeta, id), imagen, fecha);
        }

        /// <summary>
        /// URL pública del logo del recinto en medidas ancho x alto. Si el blob aún no existe, se
        /// sube a partir de los bytes del logo. Sin logo (null o vacío) devuelve null.
        /// </summary>
        public static string Recinto(byte[] logo, int id, int width, int height)
        {
            if (logo == null || logo.Length == 0)
                return null;
            string nombre = string.Format("Recinto/{0}_{1}_{2}.jpeg", id, width, height);
            CloudBlockBlob blob = Contenedor(ConfigurationManager.AppSettings["AzureImagesContainer"]).GetBlockBlobReference(nombre);
            if (!blob.Exists())
                Subir(ConfigurationManager.AppSettings["AzureImagesContainer"], nombre, Redimensionar(logo, width, height), DateTime.UtcNow.ToString("dd-MM-yyyy hh:mm:ss"));
            return blob.Uri.ToString();
        }

        private static void Subir(string contenedor, string nombre, byte[] contenido, string fecha)
        {
            CloudBlockBlob blob = Contenedor(contenedor).GetBlockBlobReference(nombre);
            blob.Properties.ContentType = "image/jpeg";
            blob.Metadata["fecha"] = fecha;
            blob.UploadFromByteArray(contenido, 0, contenido.Length);
        }

        private static byte[] Redimensionar(byte[] imagen, int width, int height)
        {
            using (var entrada = new MemoryStream(imagen))
            using (var original = Image.FromStream(entrada))
            using (var destino = new Bitmap(width, height))
            using (var salida = new MemoryStream())
            {
                using (var g = Graphics.FromImage(destino))
                {
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.DrawImage(original, 0, 0, width, height);
                }
                destino.Save(salida, ImageFormat.Jpeg);
                return salida.ToArray();
            }
        }

        private static CloudBlobContainer Contenedor(string nombre)
        {
            CloudStorageAccount cuenta = CloudStorageAccount.Parse(ConfigurationManager.ConnectionStrings["AzureStorageConnectionString"].ConnectionString);
            return cuenta.CreateCloudBlobClient().GetContainerReference(nombre);
        }
        #endregion

        #region SAS
        /// <summary>
        /// URI del contenedor con una firma de acceso compartido que permite listar, leer y
        /// escribir durante 24 horas, para que el cliente suba los archivos directamente.
        /// </summary>
        public static string GetContainerSasUri(CloudBlobContainer container)
        {
            SharedAccessBlobPolicy politica = new SharedAccessBlobPolicy
            {
                SharedAccessExpiryTime = DateTimeOffset.UtcNow.AddHours(24),
                Permissions = SharedAccessBlobPermissions.List | SharedAccessBlobPermissions.Read | SharedAccessBlobPermissions.Write
            };
            return container.Uri + container.GetSharedAccessSignature(politica);
        }

        /// <summary>
        /// URI de un blob del contenedor con una firma de acceso compartido que permite leerlo,
        /// crearlo y escribirlo durante 24 horas.
        /// </summary>
        public static string GetBlobSasUri(CloudBlobContainer container, string blobName)
        {
            CloudBlockBlob blob = container.GetBlockBlobReference(blobName);
            SharedAccessBlobPolicy politica = new SharedAccessBlobPolicy
            {
                SharedAccessExpiryTime = DateTimeOffset.UtcNow.AddHours(24),
                Permissions = SharedAccessBlobPermissions.Read | SharedAccessBlobPermissions.Create | SharedAccessBlobPermissions.Write
            };
            return blob.Uri + blob.GetSharedAccessSignature(politica);
        }
        #endregion
    }
}
