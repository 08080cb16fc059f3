/*
 * Keeps the currencies fetched from the Financeiro3 web service for the current login session, as
 * a list plus an Id-keyed dictionary. Moedas, MoedasAtivas and Consulta trigger Carrega on first
 * use and block until it finishes. Carrega keeps existing instances and overwrites them in place
 * when their TimeStamp differs, and versao tracks the highest TimeStamp value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Infra.TypeExtension;
using System.Threading;
using System.Windows.Forms;

namespace Facilities.Caches
{
    public class MoedaCache : CacheBase
    {
        List<MoedaDTO> moedas;
        Dictionary<int, MoedaDTO> moedasDic;

        public List<MoedaDTO> Moedas
        {
            get
            {
                // Returns the held list itself, which later loads clear and refill in place; an
                // unloaded cache is loaded while the wait cursor shows.
                if(moedas != null && !carregando)
                    return moedas;
                else
                {
                    Application.UseWaitCursor = true;
                    if (!carregando)
                        Carrega();
                    while (carregando)
                    {
                        Thread.Sleep(100);
                    }
                    Application.UseWaitCursor = false;
                    return moedas;
                }
            }
        }

        public List<MoedaDTO> MoedasAtivas
        {
            get
            {
                // Currency Id 1 is always kept; any other needs both quote dates and the last sale
                // quote value set. The result is sorted by Id and built fresh on each call.
                var moedasAtivas = from m in Moedas where 
                             (m.Id == 1 ||
                             (m.DataDaPrimeiraCotacao != null && 
                             m.DataDaUltimaCotacao != null && 
                             m.ValorDaUltimaCotacaoVenda != null)) 
                         orderby m.Id select m;
                        
                return moedasAtivas.ToList();
            }
        }
        public override void Carrega()
        {
            if (carregando)
                return;

            carregando = true;
            try
            {
                List<MoedaDTO> listaMoeda = WebserviceClients.Services.Financeiro3.ListaMoedas(classes.Login.SessionId);

                // Taken from the old list before it is cleared, so currencies with matching Ids
                // keep their instances.
                moedasDic = moedas == null ? new Dictionary<int, MoedaDTO>() : moedas.ToDictionary(e => e.Id);
                moedas = moedas ?? new List<MoedaDTO>();

                moedas.Clear();
                foreach (MoedaDTO moedaTmp in listaMoeda)
                {
                    if (!moedasDic.ContainsKey(moedaTmp.Id))
                    {
                        moedasDic.Add(moedaTmp.Id, moedaTmp);
                        moedas.Add(moedaTmp);
                    }
                    else
                    {
                        MoedaDTO moeda = moedasDic[moedaTmp.Id];
                        moedas.Add(moeda);

                        // An unchanged TimeStamp leaves the held instance as it is.
                        if (!moeda.TimeStamp.SequenceEqual(moedaTmp.TimeStamp))
                            MoedaDTO.Copy(moedaTmp, moeda);
                    }
                }

                // Drops Ids the service no longer returns, which the dictionary built above still
                // holds.
                moedasDic = moedas.ToDictionary(e => e.Id);
                CalculaVersao();
            }
            finally
            {
                carregando = false;
            }
        }

        public override void CalculaVersao()
        {
            // Maximum of TimeStamp.ConvertToInt() over all currencies, or 0 when none are held.
            versao = moedas == null || !moedas.Any() ? 0 :
                moedas.
                OrderByDescending(e => e.TimeStamp.ConvertToInt()).
                Select(e => e.TimeStamp.ConvertToInt()).First();
        }

        public MoedaDTO Consulta(int id)
        {
            // Returns null for an unknown id; an unloaded cache is loaded first under the wait
            // cursor.
            if (moedas != null && !carregando)
                return moedasDic.ContainsKey(id) ? moedasDic[id] : null;
            else
            {
                Application.UseWaitCursor = true;
                if (!carregando)
                    Carrega();
                while (carregando)
                {
                    Thread.Sleep(100);
                }
                Application.UseWaitCursor = false;
                return moedasDic.ContainsKey(id) ? moedasDic[id] : null;
            }
        }

        public void Exclui(MoedaDTO moeda)
        {
            // Requires a loaded cache; a currency that is not held leaves both collections
            // unchanged.
            moedas.Remove(moeda);
            moedasDic.Remove(moeda.Id);
            CalculaVersao();
        }

    }
}
