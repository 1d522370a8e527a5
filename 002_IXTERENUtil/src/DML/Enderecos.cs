/*
 * A list of typed addresses kept to one entry per TipoEndereco. Lookups return the first match.
 * AtualizarEndereco replaces that match or appends. GerarCopias copies one kind's fields onto
 * other kinds by the same replace-or-append rule. Duplicates added through plain List methods stay
 * in the list, but only the first one is ever found.
 */
using System.Collections.Generic;

namespace IXTEREN.Util.DML
{
    [System.Serializable()]
    public class Enderecos : List<EnderecoTipo>
    {
        public EnderecoTipo RetornarEnderecoPorTipo(TipoEndereco pTipo)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].Tipo == pTipo)
                    return this[i];

            // The new empty address is not added to the list, so changes to it are lost unless it
            // is passed to AtualizarEndereco.
            return new EnderecoTipo();
        }

        public int RetornarPosicaoTipoEndereco(TipoEndereco pEnderecoTipo)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].Tipo == pEnderecoTipo)
                    return i;

            return -1;
        }

        public void AtualizarEndereco(EnderecoTipo pEndereco)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Tipo == pEndereco.Tipo)
                {
                    // Stores the given instance itself, not a copy.
                    this[i] = pEndereco;
                    return;
                }
            }

            this.Add(pEndereco);
        }

        /// <param name="pCopiarPara">Pode conter vários tipos de endereço dependendo do tipo do LA.</param>
        public void GerarCopias(TipoEndereco pOrigem, TipoEndereco[] pCopiarPara)
        {
            // If the source kind is absent this is a blank address, so every target is overwritten
            // with null fields.
            EnderecoTipo enderecoTipoOrigem = RetornarEnderecoPorTipo(pOrigem);

            for (int i = 0; i < pCopiarPara.Length; i++)
            {
                int posicaoCopiarPara = RetornarPosicaoTipoEndereco(pCopiarPara[i]);

                // A fresh object per target keeps each copy independent of the source and of the
                // other copies, and lets Tipo take the target kind.
                EnderecoTipo enderecoDestino = new EnderecoTipo();
                enderecoDestino.Bairro = enderecoTipoOrigem.Bairro;
                enderecoDestino.Cep = enderecoTipoOrigem.Cep;
                enderecoDestino.Cidade = enderecoTipoOrigem.Cidade;
                enderecoDestino.Complemento = enderecoTipoOrigem.Complemento;
                enderecoDestino.Logradouro = enderecoTipoOrigem.Logradouro;
                enderecoDestino.Numero = enderecoTipoOrigem.Numero;
                enderecoDestino.Uf = enderecoTipoOrigem.Uf;
                enderecoDestino.Tipo = pCopiarPara[i];
                enderecoDestino.CepInvalido = enderecoTipoOrigem.CepInvalido;

                if (posicaoCopiarPara > -1)
                    this[posicaoCopiarPara] = enderecoDestino;
                else
                    this.Add(enderecoDestino);
            }
        }

        public bool ExisteEnderecoPorTipo(TipoEndereco pTipo)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].Tipo == pTipo)
                    return true;

            return false;
        }
    }
}
