/*
 * Enums of country identifiers with fixed numeric values, and of the HTTP verbs GET, POST and
 * DELETE.
 */
using System.Web;


namespace ZALLADOR.Model
{
    public enum CountryID
    {
        Usa = 106,
        Chile = 19,
        Argentina = 03,
        Colombia = 20,
        Venezuela = 12,
        España = 94,
    }

    internal enum HttpVerb
    {
        GET,
        POST,
        DELETE,
    }
}
