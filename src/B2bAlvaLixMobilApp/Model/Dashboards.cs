/*
 * One dashboard row deserialized from the API's JSON; all three fields are strings.
 */
namespace B2bAlvaLixMobilApp.Model
{
    public class Dashboards
    {
        public string Aciklama { get; set; }
        public string Deger { get; set; }
        public string ResimYolu { get; set; }
    }
}
