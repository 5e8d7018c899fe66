using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace ZALLADOR.General
{
    /// <summary>
    /// Acceso ADO.NET a la base de datos para los reportes: una conexión abierta por instancia, sobre la
    /// que se ejecutan procedimientos almacenados uno tras otro; el lector del último queda a mano para
    /// Read y Get*, y un valor nulo se lee como el valor por defecto de su tipo ("" en el texto).
    /// </summary>
    public class DbSqlManager : IDisposable
    {
        private readonly SqlConnection conexion;
        private SqlDataReader lector;

        public DbSqlManager()
        {
            conexion = new SqlConnection(ConfigurationManager.ConnectionStrings["InternacionalPruebaConnectionString"].ConnectionString);
            conexion.Open();
        }

        public SqlCommand CreateCommand(string procedimiento)
        {
            return new SqlCommand(procedimiento, conexion) { CommandType = CommandType.StoredProcedure };
        }

        public void AddInParameter(SqlCommand cmd, string nombre, DbType tipo, object valor)
        {
            SqlParameter parametro = cmd.CreateParameter();
            parametro.ParameterName = nombre;
            parametro.DbType = tipo;
            parametro.Direction = ParameterDirection.Input;
            parametro.Value = valor ?? DBNull.Value;
            cmd.Parameters.Add(parametro);
        }

        /// <summary>
        /// Ejecuta el procedimiento; el lector anterior se cierra, pues la conexión lleva uno a la vez.
        /// </summary>
        public void Load(SqlCommand cmd)
        {
            CerrarLector();
            lector = cmd.ExecuteReader();
        }

        public bool Read()
        {
            return lector.Read();
        }

        public int GetInteger(string columna)
        {
            object valor = lector[columna];
            return valor == DBNull.Value ? 0 : Convert.ToInt32(valor);
        }

        public string GetString(string columna)
        {
            return Convert.ToString(lector[columna]);
        }

        public DateTime GetDateTime(string columna)
        {
            object valor = lector[columna];
            return valor == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(valor);
        }

        public bool GetBoolean(string columna)
        {
            object valor = lector[columna];
            return valor != DBNull.Value && Convert.ToBoolean(valor);
        }

        public decimal GetDecimal(string columna)
        {
            object valor = lector[columna];
            return valor == DBNull.Value ? 0 : Convert.ToDecimal(valor);
        }

        private void CerrarLector()
        {
            if (lector != null && !lector.IsClosed)
                lector.Close();
        }

        public void Dispose()
        {
            CerrarLector();
            conexion.Dispose();
        }
    }
}
