/*
 * Thin wrapper over the Windows registry that accepts forward slashes in key paths.
 */
using Microsoft.Win32;

namespace Presentation.Infra.Registry
{
    public class RegistryService
    {
        public RegistryKey GetKey(RegistryKey raiz, string caminho)
        {
            // CreateSubKey opens the key or creates it when absent, so even a read path gets
            // created.
            return raiz.CreateSubKey(caminho.Replace('/', '\\'));
        }

        public object GetValue(RegistryKey chave, string nome)
        {
            return chave.GetValue(nome);
        }

        public void SetValue(RegistryKey chave, string nome, object valor, bool grava)
        {
            chave.SetValue(nome, valor);
            // Flush writes the change to disk now instead of whenever the system decides.
            if (grava)
                chave.Flush();
        }
    }
}
