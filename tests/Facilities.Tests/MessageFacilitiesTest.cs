/*
 * Tests the message box helpers. Because each box blocks until a button is pressed, a WinForms
 * timer finds the modal form, records it and clicks the chosen button. The record joins caption,
 * text and button labels with "|", so one assertion covers what was shown.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Facilities.classes;
using Xunit;

namespace Facilities.Tests
{
    public class MessageFacilitiesTest
    {
        // Answers the modal box that the action opens with the button of that text; returns caption, text and buttons.
        private static string responde(Action mostra, string escolha)
        {
            // Stays null if no modal form ever appeared.
            string visto = null;
            // A WinForms Timer ticks through the message loop that the modal box runs, so the
            // handler fires while mostra() is blocked inside it.
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var caixa = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    // The box may not be open yet on the first ticks; keep waiting.
                    if (caixa == null)
                        return;

                    // Stopped before clicking so later ticks do not act on another form.
                    timer.Stop();
                    // Mono's MessageBoxForm draws its text itself and keeps it in this field.
                    var texto = caixa.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(caixa);
                    var botoes = caixa.Controls.OfType<Button>().ToList();
                    visto = $"{caixa.Text}|{texto}|{string.Join(",", botoes.Select(b => b.Text))}";
                    // Single throws if no button, or more than one, has the chosen label.
                    botoes.Single(b => b.Text == escolha).PerformClick();
                };
                timer.Start();
                mostra();
            }

            // Set inside the tick handler before the click closed the box, so it is filled once
            // mostra() returns.
            return visto;
        }

        [Fact]
        public void ConfirmaDevolveVerdadeiroSoComSim()
        {
            var confirmou = false;

            // Confirma is expected to show Yes and No and to return true only for Yes.
            Assert.Equal("Atenção|Excluir o lançamento?|Yes,No", responde(() => confirmou = MessageFacilities.Confirma("Excluir o lançamento?"), "Yes"));
            Assert.True(confirmou);

            responde(() => confirmou = MessageFacilities.Confirma("Excluir o lançamento?"), "No");
            Assert.False(confirmou);
        }

        [Fact]
        public void MostraInformacaoErroEExcecao()
        {
            Assert.Equal("Atenção|Safra salva|OK", responde(() => MessageFacilities.ShowInfo("Safra salva"), "OK"));
            Assert.Equal("Atenção|Safra inválida|OK", responde(() => MessageFacilities.ShowError("Safra inválida"), "OK"));

            var excecao = new Exception("Falha ao salvar", new InvalidOperationException("Servidor fora do ar"));
            // The box is expected to show the inner exception's message, not the outer "Falha ao
            // salvar".
            Assert.Equal("Atenção|Servidor fora do ar|OK", responde(() => MessageFacilities.ShowException(excecao), "OK"));
        }
    }
}
