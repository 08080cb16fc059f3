/*
 * Carries one cache's name and its long version number.
 */
namespace DataTransfer.DTO
{
    public class CacheInfoDTO
    {
        public string Nome { get; set; }
        public long Versao { get; set; }
    }
}
