namespace Valrinor.Web.Classes
{
    /// <summary>
    /// Three values bound together, e.g. a picture, its thumbnail and its id.
    /// </summary>
    public class ad<T1, T2, T3>
    {
        public T1 Deger1 { get; set; }
        public T2 Deger2 { get; set; }
        public T3 Deger3 { get; set; }

        public ad(T1 deger1, T2 deger2, T3 deger3)
        {
            Deger1 = deger1;
            Deger2 = deger2;
            Deger3 = deger3;
        }
    }
}
