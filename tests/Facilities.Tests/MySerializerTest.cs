/*
 * Tests the serializer helpers with a small data-contract type. It covers a round trip through XML
 * text and a compact form that is smaller than a fifth of the UTF-8 XML and still reads back. It
 * also checks that characters XML forbids become spaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Facilities.classes;
using Xunit;

namespace Facilities.Tests
{
    public class MySerializerTest
    {
        [DataContract]
        public class Colheita
        {
            [DataMember] public string Talhao { get; set; }
            [DataMember] public decimal Sacas { get; set; }
            [DataMember] public DateTime? Data { get; set; }
            [DataMember] public List<string> Notas { get; set; }
        }

        /// <summary>
        /// Builds a sample with the given number of numbered notes; 200 near-identical notes give
        /// the repetitive XML that the size test compares against.
        /// </summary>
        private static Colheita colheita(int notas)
        {
            return new Colheita
            {
                Talhao = "Talhão 3 - Plantação de soja",
                Sacas = 1234.56m,
                Data = new DateTime(2024, 3, 5),
                Notas = Enumerable.Range(1, notas).Select(i => "Nota de pesagem da safra " + i).ToList()
            };
        }

        /// <summary>
        /// Compares field by field, as Colheita defines no equality of its own.
        /// </summary>
        private static void igual(Colheita esperada, Colheita lida)
        {
            Assert.Equal(esperada.Talhao, lida.Talhao);
            Assert.Equal(esperada.Sacas, lida.Sacas);
            Assert.Equal(esperada.Data, lida.Data);
            Assert.Equal(esperada.Notas, lida.Notas);
        }

        [Fact]
        public void SerializaEDesserializaComDataContract()
        {
            var original = colheita(2);

            var xml = MySerializer.SerializeWithDCS(original);

            Assert.Contains("Talhão 3", xml);
            igual(original, MySerializer.DeserializeWithDCS<Colheita>(xml));
        }

        [Fact]
        public void SerializacaoCompactaVoltaAoObjetoEMenor()
        {
            var original = colheita(200);

            var compacto = MySerializer.CompactSerialize(original);

            // Both sides are byte counts: the compact bytes against the UTF-8 size of the XML
            // string.
            Assert.True(compacto.Length < Encoding.UTF8.GetByteCount(MySerializer.SerializeWithDCS(original)) / 5);
            // DeserializeWithDCS is expected to read the compact bytes as well as XML text.
            igual(original, MySerializer.DeserializeWithDCS<Colheita>(compacto));
        }

        [Fact]
        public void TrocaCaracteresInvalidosEmXmlPorEspaco()
        {
            Assert.Equal("Soja  safra ção", MySerializer.CleanInvalidXmlChars("Soja\u0001\u001Fsafra\uFFFEção"));
            Assert.Equal("Soja\tsafra\r\n ção \U0001F331", MySerializer.CleanInvalidXmlChars("Soja\tsafra\r\n\u0010ção \U0001F331"));
        }
    }
}
