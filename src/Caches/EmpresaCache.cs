/*
 * Keeps an in-memory list of company DTOs and a dictionary by Id, both filled from DataLinkProxy
 * the first time either is read. Carrega refreshes in place: it reuses the instances already held
 * and updates them with Copia only when their TimeStamp bytes differ, so references held elsewhere
 * see the new data. Readers that find a load running wait on the carregando flag behind a wait
 * cursor. Reinicia drops both collections so the next read reloads.
 */
using DataTransfer.DTO;
using GRDataLink;
using Infra.TypeExtension;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Facilities.Caches
{
	public class EmpresaCache : CacheBase
	{
		private List<EmpresaDTO> empresas;
		private Dictionary<int, EmpresaDTO> empresasDic;
		public List<EmpresaDTO> Empresas
		{
			get
			{
				// If carregando is already set, this loop waits for a load started elsewhere;
				// otherwise Carrega runs right here before returning.
				if (empresas == null || carregando)
				{
					Application.UseWaitCursor = true;
					if (!carregando)
						Carrega();
					while (carregando)
					{
						Thread.Sleep(100);
					}

					Application.UseWaitCursor = false;
				}
				return empresas;
			}
		}

		public List<EmpresaDTO> EmpresasAtivas
		{
			get
			{
				return Empresas.Where(e => e.Ativa).ToList();
			}
		}

		public override void CalculaVersao()
		{
			// The version is the largest TimeStamp converted to int, or 0 when the list is null or
			// empty.
			versao = empresas == null || !empresas.Any() ? 0 : empresas.OrderByDescending(e => e.TimeStamp.ConvertToInt()).Select(e => e.TimeStamp.ConvertToInt()).First();
		}

		public override void Carrega()
		{
			if (carregando)
				return;
			carregando = true;
			try
			{
				var novasEmpresas = DataLinkProxy.DataLink.ListaEmpresas();

				// Old instances are indexed by Id before the list is cleared, so matching ids can
				// reuse them.
				empresasDic = empresas == null ? new Dictionary<int, EmpresaDTO>() : empresas.ToDictionary(e => e.Id);
				empresas = empresas ?? new List<EmpresaDTO>();
				empresas.Clear();
				foreach (EmpresaDTO novaEmpresa in novasEmpresas)
				{
					if (!empresasDic.ContainsKey(novaEmpresa.Id))
					{
						empresasDic.Add(novaEmpresa.Id, novaEmpresa);
						empresas.Add(novaEmpresa);
					}
					else
					{
						EmpresaDTO empresa = empresasDic[novaEmpresa.Id];
						empresas.Add(empresa);
						// When the TimeStamp is unchanged, no copy is needed, because the existing
						// instance was already re-added.
						if (empresa.TimeStamp.SequenceEqual(novaEmpresa.TimeStamp))
							continue;
						EmpresaDTO.Copia(novaEmpresa, empresa);
					}
				}

				// Rebuilt from the new list, so ids the source no longer returns are no longer
				// found by Consulta.
				empresasDic = empresas.ToDictionary(e => e.Id);
				CalculaVersao();
			}
			finally
			{
				carregando = false;
			}
		}

		public void Ordena()
		{
			var empresasOrdenadas = empresas.OrderBy(e => e.RazaoSocial).ToList();
			empresas.Clear();
			empresas.AddRange(empresasOrdenadas);
		}

		public EmpresaDTO Consulta(int id)
		{
			if (empresasDic == null || carregando)
			{
				Application.UseWaitCursor = true;
				if (!carregando)
					Carrega();
				while (carregando)
				{
					Thread.Sleep(100);
				}

				Application.UseWaitCursor = false;
			}

			return empresasDic.ContainsKey(id) ? empresasDic[id] : null;
		}

		public EmpresaDTO Consulta(int? id)
		{
			if (!id.HasValue)
				return null;
			return Consulta(id.Value);
		}

		public EmpresaDTO ConsultaEmpresaPeloCnpjCpf(string cnpjCpf)
		{
			if (cnpjCpf == null)
				return null;

			cnpjCpf = cnpjCpf.Replace(".", "").Replace("-", "").Replace("/", "").Replace(" ", "");
			// After separators are removed, an all-zero 14- or 11-digit value is treated as having
			// no document and returns null.
			if (cnpjCpf == "00000000000000" || cnpjCpf == "00000000000")
				return null;
			var empresas = Empresas.Where(empresa => empresa.CnpjApenasNumeros == cnpjCpf);

			return empresas.FirstOrDefault();
		}

		public List<EmpresaDTO> ListaEmpresasAtivasPeloCnpjCpf(string cnpjCpf)
		{
			if (cnpjCpf == null)
				return null;

			cnpjCpf = cnpjCpf.Replace(".", "").Replace("-", "").Replace("/", "").Replace(" ", "");
			if (cnpjCpf == "00000000000000" || cnpjCpf == "00000000000")
				return null;

			return
				EmpresasAtivas.Where(e => e.CnpjApenasNumeros == cnpjCpf).ToList();
		}

		public List<EmpresaDTO> ListaEmpresasDistintas(IEnumerable<int> idsEmpresas)
		{
			var empresasPorCnpjCpf = new Dictionary<string, EmpresaDTO>();
			foreach (var empresa in Empresas.Where(e => idsEmpresas.Contains(e.Id)))
			{
				// The first company found for each CnpjCpf value, in Empresas order, is kept.
				if (empresasPorCnpjCpf.ContainsKey(empresa.CnpjCpf))
					continue;
				empresasPorCnpjCpf.Add(empresa.CnpjCpf, empresa);
			}
			return empresasPorCnpjCpf.Values.ToList();
		}

		public List<EmpresaDTO> ListaEmpresasDistintasAtivas()
		{
			var idEmpresas = EmpresasAtivas.Select(emp => emp.Id);
			return ListaEmpresasDistintas(idEmpresas);
		}

		public override void Reinicia()
		{
			empresas = null;
			empresasDic = null;
		}
	}
}
