/*
 * A job record deserialized from the API's JSON; ID is its numeric key.
 */
namespace B2bAlvaLixMobilApp.Model
{
    public class Is
    {
        public int ID { get; set; }
        public string Aciklama { get; set; }
        public string TelefonNo { get; set; }
        public string ResimYolu { get; set; }
    }
}
