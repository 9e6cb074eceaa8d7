/*
 * Holds one static, writable base address string, readable without an instance.
 */
namespace B2bAlvaLixMobilApp
{
    public class Constant
    {
        public static string BaseApiAddress = "https://api.transfer-service.example/";

    }
}
