/*
 * Lets Precios be compared and hashed by precio alone, so any collection using this comparer
 * treats items with the same price as duplicates.
 */
using System.Collections.Generic;

namespace ZALLADOR.Objetos
{
    public class ComparadorPrecio : IEqualityComparer<Precios>
    {
        public bool Equals(Precios x, Precios y)
        {

            if (x.precio == y.precio && x.precio == y.precio)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(Precios obj)
        {
            return obj.precio.GetHashCode();
        }
    }
}
