using System.Collections.Generic;

namespace DataTransfer.DTO
{
    /// <summary>
    /// Versioned tag with a list of associations, each naming a Tela and an IdTag.
    /// </summary>
    public class TagDTO : DTOVersionado<TagDTO>
    {
        public int Id { get; set; }
        public List<Associacao> Associacoes { get; set; }

        public class Associacao
        {
            public string Tela { get; set; }
            public int IdTag { get; set; }
        }
    }
}
