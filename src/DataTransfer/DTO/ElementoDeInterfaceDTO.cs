/*
 * Element with an Id and a nullable IdElementoPai naming another element.
 */
namespace DataTransfer.DTO
{
    public class ElementoDeInterfaceDTO
    {
        public int Id { get; set; }
        public int? IdElementoPai { get; set; }
    }
}
