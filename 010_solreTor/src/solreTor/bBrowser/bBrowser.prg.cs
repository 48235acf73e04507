using System;
using VO;
using XSharp;
using XSharp.RT;
#pragma warning disable 1591

namespace solreTor.bBrowser
{

    public partial class bBrowser : CustomControl
    {
        /*
            Sincroniza as alturas das linhas do cache (auRecord) com a área visível do controle.

            PARÂMETROS:
            - iRowPos: Posição da linha a partir da qual será feita a sincronização
            - iOptions: Opções de sincronização

            RETORNO:
            - (logical) .T.
            
            DESCRIÇÃO:
            Este método percorre as linhas do cache a partir de iRowPos e grava a altura
            de cada linha até que a área visível do browser esteja coberta.
            O valor iOptions permite controlar o comportamento:
            - CRUH_FILLGAP: ajusta o cache às linhas visíveis, reduzindo-o ou completando-o com linhas
        */
        public virtual bool CacheRowHeightUpdate(int iRowPos, uint iOptions)
        {
            int iGroupRowHeight;
            __Usual uSavedRow;
            __Usual uRecord;
            // Set the start values
            BeginSequence();
            // Start preserving all values we will overwrite
            // In this case, preserve the position of the record
            // pointer to restore it when we finish
            uSavedRow = (__Usual)RecordSave();
            bool lVariable;
            lVariable = ExistRowsWithVariableHeight(); // check for rows with height different from default
            int iHeight;

            // store grid height
            iHeight = srcDataArea.bottom - srcDataArea.top;
            bRecordGroupItem aCacheRow;
            uint i;
            uint cbCountArray;
            cbCountArray = XSharp.RT.Functions.ALen(auRecord); // count all rows
            i = (uint)Math.Max(0, iRowPos - 1); // move one row back
            // store the row heights until the visible area is covered
            while (i < cbCountArray && iHeight >= 0)
            {
                i++;
                if (((uint)auRecord[(int)i - 1, 10] & 1u) != 0u)
                {
                    // set row height
                    auRecord[(int)i - 1, 2] = iRowHeight;
                }
                else
                {
                    uRecord = auRecord[(int)i - 1, 0];
                    // a negative record marks a group row
                    if (uRecord < (__Usual)0)
                    {
                        // if is a bRecordGroupItem (move to group row)
                        aCacheRow = (bRecordGroupItem)__Usual.ToObject(auRecord[(int)i - 1, 6]);
                        iGroupRowHeight = aCacheRow.Level.GroupRowHeight;
                        // -1 is default value, because iGroupRowHeight is set for bRecordGroupLevel object (per instance, not per indivual record)
                        if (iGroupRowHeight == -1)
                        {
                            iGroupRowHeight = iRowHeight;
                        }
                        auRecord[(int)i - 1, 2] = iGroupRowHeight;
                    }
                    else
                    {
                        if (!lVariable)
                        {
                            // Dynamic row height not set, set row height as default
                            auRecord[(int)i - 1, 2] = iRowHeight;
                        }
                        else
                        {
                            // go to row position
                            XSharp.RT.Functions.Send(oServer, "Goto", uRecord);
                            // Get dynamic row height and save in cache
                            auRecord[(int)i - 1, 2] = GetRowHeight();
                        }
                    }
                }

                iHeight = (int)((__Usual)iHeight - auRecord[(int)i - 1, 2]);
            }
            // if the visible area was covered before the end of the cache
            if (i < cbCountArray)
            {
                if ((iOptions & 1u) != 0u) // CRUH_FILLGAP
                {
                    // redim array to actual size
                    CacheResize(i, 0u, 2u);
                    // set to 1 visible row
                    iRowVisible = 1;
                    // set last visible row
                    uLastRow = GetLastVisibleRow(uFirstRow);
                }
            }
            // if space is left in the visible area
            else if (iHeight >= 0)
            {
                // if is to update array data
                if ((iOptions & 1u) != 0u) // CRUH_FILLGAP
                {
                    CacheUpdate(__Usual._NIL, __Usual._NIL, uFirstRow + (__Usual)i, __Usual._NIL, 28u);
                }
            }

            RecordRestore((__Array)__Usual.ToObject(uSavedRow));
            EndSequence();
            return true;
        }


        /*
            Verifica se a linha indicada está visível dentro da área do browser.

            PARÂMETROS:
            - iRowPos: Número da linha do cache. A numeração começa em 1
            (primeira linha visível deste browser).
            - lFractal: Define se a linha também conta como visível quando
            aparece apenas parcialmente.

            RETORNO:
            - (logical) Se a linha estiver visível retorna TRUE.
            Caso contrário retorna FALSE.

            DESCRIÇÃO:
            Calcula a altura acumulada das linhas anteriores e analisa se a linha procurada caberá totalmente
            na área visível. Se puder aparecer toda, retorna TRUE. Caso não, considera lFractal:
            - Se .T. e a linha puder aparecer parcialmente, retorna TRUE.
            - Se .F., retorna FALSE.

            Exemplo de chamada:
                CacheRowIsVisible(2)   // verifica se a 2.ª linha está na área visível

            Parâmetros especiais:
            - lFractal = .T.     // retorna TRUE mesmo que a linha apareça parcialmente
            - lFractal = .F.     // retorna TRUE apenas se a linha inteira cabe na área
        */

        public virtual bool CacheRowIsVisible(int iRowPos, bool lFractal)
        {
            int cbCountArray;
            int iTop;
            bool lVisible = false;

            cbCountArray = (int)XSharp.RT.Functions.ALen(auRecord);
            // check if is valid row
            if (iRowPos > 0 && iRowPos <= cbCountArray)
            {
                // we are in top
                iTop = srcDataArea.top;
                if (iRowPos > 1)
                {
                    // sum of all row heights before 
                    for (int k = 0; k < iRowPos - 1; k++)
                    {
                        iTop = (int)((__Usual)iTop + auRecord[k, 2]);
                    }
                }
                // top of the row plus size of this row minus 1
                // is less or equal then area visible in browser
                if ((int)((__Usual)iTop + auRecord[iRowPos - 1, 2]) - 1 <= srcDataArea.bottom)
                {
                    // set is visible
                    lVisible = true;
                }
                // if not all record is visible
                else if (lFractal && iTop <= srcDataArea.bottom)
                {
                    // set is visible
                    lVisible = true;
                }
            }
            return lVisible;
        }

        /*
            Cria e inicializa um item de cache de linha do browser bBrowser 2.0.

            PARÂMETROS:
            - iOptions: Flags que definem qual tipo de item deve ser criado no cache:
                CRIC_DATAROW    // item de cache de linha de dados (aData e aFreeze)
                CRIC_RECORDROW  // item de cache de linha de registro (aRecord)

            RETORNO:
            - (array) Retorna um array (item do cache) criado e inicializado
            com os valores default.

            DESCRIÇÃO:
            Retorna um item de cache contendo as propriedades padrão da linha do browser.
            O parâmetro iOptions define se o item retornado será uma linha de dados
            ou uma linha de registro:

                CacheRowItemNew( CRIC_DATAROW )    // retorna um item para aData ou aFreeze
                CacheRowItemNew( CRIC_RECORDROW )  // retorna um item para aRecord
        */

        public virtual __Array CacheRowItemNew(uint iOptions)
        {
            __Array aResult = null;
            if ((iOptions & 1u) != 0u) // CRIC_DATAROW
            {
                // new array lay dataRow
                aResult = XSharp.RT.Functions.ArrayNew(7);
                // set default values for data array
                aResult[0] = __Usual._NIL;
                aResult[1] = "";
                aResult[2] = false;
                aResult[3] = (__Array)null;
                aResult[4] = new __Usual((object)null);
                aResult[5] = false;
                aResult[6] = new __Usual((object)null);
            }
            else if ((iOptions & 2u) != 0u) // CRIC_RECORDROW
            {
                aResult = XSharp.RT.Functions.ArrayCreate(11u);
                // set default values for Record array
                aResult[0] = 0;                       // record
                aResult[4] = 0;
                aResult[1] = (__Array)null;
                aResult[3] = new __Usual((object)null);
                aResult[2] = 0;                       // row height
                aResult[5] = (__Array)null;
                aResult[6] = new __Usual((object)null);   // bound item
                aResult[7] = __Usual._NIL;
                aResult[8] = __Usual._NIL;
                aResult[9] = new __Usual((object)null);
                aResult[10] = 0;                      // flags
            }
            return aResult;
        }

        /*
            Desloca as linhas do cache do browser bBrowser 2.0 nos arrays
            do cache (auRecord, auData, auFreeze).

            PARÂMETROS:
            - iRowCount: Número de linhas a deslocar.
            • Se menor que 0 (zero), |iRowCount| linhas novas são inseridas no início do cache.
            • Se maior que 0 (zero), iRowCount linhas são removidas do início do cache
              e linhas novas são colocadas no fim.

            RETORNO:
            - (logical) .T.

            DESCRIÇÃO:
            O tamanho dos arrays do cache não muda: ao inserir no início, as últimas
            linhas saem do cache; ao remover do início, o fim é completado com
            linhas novas com valores padrão. O mesmo processo é aplicado para as
            linhas de congelamento (aFreeze), de dados (aData) e de registros (aRecord).

            Exemplo de chamada:
                CacheRowMove(-10)  // insere 10 linhas no início do cache
                CacheRowMove(2)    // remove 2 linhas do início do cache
        */
        public virtual bool CacheRowMove(int iRowCount)
        {
            uint cbCountRow;
            uint i, j;
            if (iRowCount < 0)
            {
                iRowCount = -iRowCount;
                // check if exists freeze columns
                if ((i = XSharp.RT.Functions.ALen(auFreeze)) != 0)
                {
                    for (j = 1; j <= i; j++)
                    {
                        for (int k = 1; k <= iRowCount; k++)
                        {
                            XSharp.RT.Functions.AIns((__Array)auFreeze[(int)j - 1], 1u);
                            auFreeze[(int)j - 1, 0] = CacheRowItemNew(1u);
                        }
                    }
                }
                // Columns unfreeze 
                if ((i = XSharp.RT.Functions.ALen(auData)) != 0)
                {
                    for (j = 1; j <= i; j++)
                    {
                        for (int k = 1; k <= iRowCount; k++)
                        {
                            XSharp.RT.Functions.AIns((__Array)auData[(int)j - 1], 1u);
                            auData[(int)j - 1, 0] = CacheRowItemNew(1u);
                        }
                    }
                }
                // array for Records
                for (int k = 1; k <= iRowCount; k++)
                {
                    XSharp.RT.Functions.AIns(auRecord, 1u);
                    auRecord[0] = CacheRowItemNew(2u);
                }
            }
            else if (iRowCount > 0)
            {
                cbCountRow = XSharp.RT.Functions.ALen(auRecord);
                if ((i = XSharp.RT.Functions.ALen(auFreeze)) != 0)
                {
                    for (j = 1; j <= i; j++)
                    {
                        for (int k = 1; k <= iRowCount; k++)
                        {
                            XSharp.RT.Functions.ADel((__Array)auFreeze[(int)j - 1], 1u);
                            auFreeze[(int)j - 1, (int)cbCountRow - 1] = CacheRowItemNew(1u);
                        }
                    }
                }
                if ((i = XSharp.RT.Functions.ALen(auData)) != 0)
                {
                    for (j = 1; j <= i; j++)
                    {
                        for (int k = 1; k <= iRowCount; k++)
                        {
                            XSharp.RT.Functions.ADel((__Array)auData[(int)j - 1], 1u);
                            auData[(int)j - 1, (int)cbCountRow - 1] = CacheRowItemNew(1u);
                        }
                    }
                }
                for (int k = 1; k <= iRowCount; k++)
                {
                    XSharp.RT.Functions.ADel(auRecord, 1u);
                    auRecord[(int)cbCountRow - 1] = CacheRowItemNew(2u);
                }
            }
            return true;
        }


    }
}
