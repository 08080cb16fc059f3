/*
 * Global, replaceable IDataLink that starts as a RemoteDataLink.
 */
namespace GRDataLink
{
    public static class DataLinkProxy
    {
        public static IDataLink DataLink { get; set; } = new RemoteDataLink();
    }
}
