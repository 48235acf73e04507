/*
 * Extends the Xs2Ado recordset with short navigation calls, NIL-tolerant field reads and writes,
 * and exports of the whole recordset to a CSV file, a two-dimensional array or a text/ID list.
 * FieldGet is the hub: export2csv and toArray call it by column position, while getAnrede and
 * getValueTransformList call it by name. It turns a NIL column value into an empty value that fits
 * the column's ADO type. FieldGet installs the error block held in the global "errorblock" slot,
 * and FieldPut uses BreakErrorBlock only while it writes and reinstalls the global block
 * afterwards. The export methods move the cursor, and only export2csv returns it to the saved
 * bookmark.
 */
using System;
using System.Linq;

using System.Windows.Forms;


using ADODB;

using XSharp;                             // for __Usual, __Array, __Date, __Symbol
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;

using Xs2Ado;                             // for AdoRecordSet, AdoFields, ...

namespace galmeto.biblio                 // namespace galmeto.biblio
{
                                          // ============================================================
    public class psAdoRecordSet : AdoRecordSet  // Klasse
                                          // erbt von Klasse AdoRecordset
                                          // ============================================================
    {
        /// <summary>
        /// AddNew with no field list and no values appends an empty record, which under ADO becomes
        /// the current record.
        /// </summary>
        public virtual void append()      //
        {
            this.AddNew(__Usual._NIL, __Usual._NIL);

            return;
        }                                 // append() CLASS psAdoRecordSet
                                          // return value method

        // ============================================================
        public virtual __Usual getAnrede( params __Usual[] args )
                                          // Parameter unspezifisch    getAnrede( [p1] )
                                          // ============================================================
        {
                                          // 'LOCAL' variables are usually used locally by functions and methods; 
                                          // they are recreated each time the function is called.
                                          //
            string cGenus = "";
            string cTitel = "";

            // The sex code is trimmed and uppercased, so a lowercase or padded "m" or "w" matches
            // as well.
            cGenus = Upper( AllTrim((string)this.FieldGet(new __Symbol("genus"))) );
            cTitel = (string)this.FieldGet(new __Symbol("dtitel"));         // get Field value

            // A non-empty title gets a trailing space so that it sits between the salutation and
            // the surname; an empty or NIL title adds nothing.
            if ( Empty( cTitel ) )
                cTitel = "";
            else
                cTitel += " ";

            // A male record greets a minor by first name and an adult formally, with title and
            // surname. A male record whose birth date is the null date skips the female branch and
            // gets the generic greeting at the end.
            if ( cGenus == "M" )                    // Maennlich
            {
                if ( this.FieldGet(new __Symbol("gebdat")) != (__Usual)__Date.NullDate() )
                {
                    if ( isMinor( (__Date)(this.FieldGet(new __Symbol("gebdat"))) ) )
                        return ("Lieber " + AllTrim( (string)this.FieldGet(new __Symbol("vorname"))) + ", ");
                    else
                        return ("Sehr geehrter Herr " + cTitel + AllTrim( (string)this.FieldGet(new __Symbol("nachname"))) + ", ");
                }
            }
            else                              // Annahme: eine 'w' ist eingetragen worden
                if ( (cGenus == "W") && (this.FieldGet(new __Symbol("gebdat")) != (__Usual)__Date.NullDate()) )
            {
                // Same rule for female records; this branch needs both the code "W" and a birth
                // date that is not the null date.
                if ( isMinor( (__Date)(this.FieldGet(new __Symbol("gebdat"))) ) )
                    return ("Liebe " + AllTrim( (string)this.FieldGet(new __Symbol("vorname"))) + ", ");
                else
                    return ("Sehr geehrte Frau " + cTitel + AllTrim( (string)this.FieldGet(new __Symbol("nachname"))) + ", ");
            }

            // Used for any other or empty sex code and for records that lack a birth date.
            return "Sehr geehrte Damen und Herren, ";
        }                                 // getAnrede([p1]) CLASS psAdoRecordSet
                                          // return value not specified

        private static bool isMinor( __Date dGeb )
        {
            // Both dates are packed as year*10000 + month*100 + day, so the difference compares
            // whole years first and then the month and day within the year.
            __Date dHeute = Today();
            int nHeute = (int)Year( dHeute ) * 10000 + (int)Month( dHeute ) * 100 + (int)Day( dHeute );
            int nGeb = (int)Year( dGeb ) * 10000 + (int)Month( dGeb ) * 100 + (int)Day( dGeb );
            // Example: a birthday exactly eighteen years ago, with the same month and day, gives a
            // difference of 180000 and is not a minor. A birthday one day later in that year gives
            // 179999 and counts as a minor.
            return (nHeute - nGeb) < 180000;
        }

        // ============================================================
        public virtual void commit()      // commit() 
                                          // Flush pending updates to db synchronously.
                                          // ============================================================
        {
            // Update without field list or values writes the pending changes of the current
            // record.
            this.Update(__Usual._NIL, __Usual._NIL);

            return;
        }                                 // commit() CLASS psAdoRecordSet
                                          // return value method

                                          // ============================================================
        public virtual bool existsField(__Usual symCharField)
                                          // Find specified field (by name) in recordset.
                                          // param symCharField: Name oder Symbol, wonach gesucht wird.
                                          // ============================================================
        {
                                          // 'LOCAL' variables are usually used locally by functions and methods; 
                                          // they are recreated each time the function is called.
                                          //
            int i = 0;
            Xs2Ado.AdoFields fields = null;
            string cField = "";

            // Accepts the field name either as a symbol or as a string; both are compared as an
            // uppercase string.
            if ( IsSymbol( symCharField ) )                       // symCharField ist vom Typ SYMBOL
                cField = Symbol2String((__Symbol)symCharField);
            else
                cField = (string)symCharField;                    // it is string already

            // Uppercasing here and on each field name, after trimming the field names, makes the
            // match case-insensitive and blank-tolerant, so "Name" finds a field called "NAME ".
            cField = Upper( cField );

            fields = Fields;

            // Writes the field count to the log on every call, before the search.
            c.Functions.logWrite("counting fields: " + Str(fields.Count));

            // Fields is indexed from 1 here. The method returns true at the first match and false
            // when no field matches or the recordset has no fields.
            for ( i = 1; (i <= fields.Count); i += 1)
            {
                if ( Upper( AllTrim( fields[i].Name ) ) == cField )
                    return  true ;
            }

            return  false ;
        }                                 // existsField(un1) CLASS psAdoRecordSet
                                          // return value not specified

        // ============================================================
        public virtual __Usual export2csv( params __Usual[] args )
                                          // export to a CSV file
                                          // - Param0 (string) : Name der Datei
                                          // - Param1 (string) : Spaltentrenner (default ";")
                                          // - Param2 (string) : Zeilentrenner (default CRLF)
                                          // - Param3 (logic)  : Spaltenbezeichnungen schreiben (default false)
                                          // ============================================================
        {
            // All four parameters are optional. Missing ones arrive as NIL and the Default calls
            // below fill the separators and the header flag; the file name has no default.
            __Usual cFilename = args.Length >= 1 ? args[0] : __Usual._NIL;

            __Usual cSpaltentrenner = args.Length >= 2 ? args[1] : __Usual._NIL;

            __Usual cZeilentrenner = args.Length >= 3 ? args[2] : __Usual._NIL;

            __Usual lSpaltenbezeichnungen = args.Length >= 4 ? args[3] : __Usual._NIL;

            {
                                          // 'LOCAL' variables are usually used locally by functions and methods; 
                                          // they are recreated each time the function is called.
                                          //
                IntPtr fh = IntPtr.Zero;
                int i = 0;
                int y = 0;
                string cLine = "";

                __Usual uffield;
                __Array aFelder = null;
                __Usual oRecordset = default(__Usual);

                // Saves the current position so that it can be restored once the row loop has
                // moved the cursor to the end.
                oRecordset = (__Usual)this.BookMark;

                // Default replaces only a NIL value, so any separator passed explicitly, even an
                // empty one, is kept.
                Default( ref cSpaltentrenner, ";" );
                Default( ref cZeilentrenner, "\r\n" );
                Default( ref lSpaltenbezeichnungen, false );

                // Rewinds so that the row loop starts at the first record; this is done before the
                // file is created.
                this.MoveFirst();

                // FCreate signals failure with F_ERROR. The error box then shows the
                // operating-system message for FError, and the method returns false without
                // writing anything.
                if ( (fh = XSharp.Core.Functions.FCreate((string)cFilename)) == XSharp.Core.Functions.F_ERROR )
                {
                    c.Functions.FehlerBox( "Datei konnte nicht erzeugt werden!" + "\r\n" + 
                        XSharp.Core.Functions.DosErrString(XSharp.Core.Functions.FError()) );

                    return false;
                }

                // The number of field descriptors sets the column count for both the header line
                // and each data row.
                aFelder = this.Fields.AsArray();         // array of field descriptors

                // With headings, each field name is trimmed and followed by the separator.
                // Example: fields A and B with the defaults give "A;B;" followed by CRLF.
                if ( (bool)lSpaltenbezeichnungen )           // write headings
                {
                    cLine = "";

                    for ( i = 1; (i <= ALen( aFelder )); i += 1 )
                    {
                        cLine += AllTrim( (string)IVarGet(__Usual.ToObject(aFelder[i-1]), "Name") ) + (string)cSpaltentrenner;
                    }

                    XSharp.Core.Functions.FWrite(fh, cLine + (string)cZeilentrenner);
                }

                // Writes exactly RecordCount rows, advancing with MoveNext rather than testing
                // EOF.
                for ( i = 1; (i <= this.RecordCount); i += 1)
                {
                                          // For-schleife
                                          // For-loop
                    cLine = "";

                    for ( y = 1; (y <= ALen( aFelder )); y += 1)
                    {
                        // Reads by 1-based column position; FieldGet maps the number to the field
                        // name and turns NIL into a typed empty value.
                        uffield = this.FieldGet((__Usual)y);

                        string cValue = "";

                        // Strings are trimmed and numbers go through Str and are then trimmed.
                        // Logic values become "1" or "0", and non-empty dates are written with
                        // DToC in the active date format. Empty dates and any other types give an
                        // empty cell. Example: true, 5 and an empty date give "1;5;;".
                        if ( IsString( uffield ) )
                            cValue = AllTrim((string)uffield);
                        else
                        {
                            if ( IsNumeric( uffield ) )
                                cValue = AllTrim( Str(uffield) );
                            else
                            {
                                if ( IsLogic( uffield ) )
                                {
                                    if ( uffield == (__Usual)true )
                                        cValue = "1";
                                    else
                                        cValue = "0";
                                }
                                else if ( IsDate( uffield ) && !Empty( uffield ) )
                                    cValue = DToC( (__Date)uffield );
                            }
                        }

                        // Every value, including the last in a row, is followed by the column
                        // separator, so each line ends with one.
                        cLine += cValue + (string)cSpaltentrenner;
                    }

                    XSharp.Core.Functions.FWrite(fh, cLine + (string)cZeilentrenner);

                    this.MoveNext();
                }

                // Puts the cursor back on the record that was current before the export.
                this.BookMark = oRecordset;

                XSharp.Core.Functions.FClose(fh);

                return true ;
            }
        }                                 // export2csv([p1],[p2],[p3],[p4]) CLASS psAdoRecordSet
                                          // return value not specified

        // ============================================================  -- VO.RecordSet
        public override __Usual FieldGet(__Usual uField)
                                          // read a value from a field.
                                          // - uField: Name, Symbol oder Nummer des Feldes
                                          // - Returns: Feldwert; ist der Wert NIL, ein zum Feldtyp
                                          //            passender Leerwert
                                          // ============================================================
        {
            __Usual value = default(__Usual);
            uint nType = 0;
            bool lNoData = false;
            string cParam = "";

                                          // 'LOCAL' variables are usually used locally by functions and methods; 
                                          // they are recreated each time the function is called.
                                          //
            string cField = "";
            __Usual uRet = default(__Usual);

            // Makes the block stored in the global "errorblock" slot the active error handler for
            // this read and everything after it.
            ErrorBlock( (Codeblock)brirevex.Functions.GetGlobal(new __Symbol("errorblock")) );        // globale Variable

            // With no records, the requested field is logged and lNoData is set. value then stays
            // NIL, so the method skips the indexer read and returns the typed empty value from the
            // NIL branch.
            if ( this.RecordCount == 0 )
            {
                if ( IsString( uField ) )
                    cParam = (string)uField;
                else if ( IsSymbol( uField ) )
                    cParam = Symbol2String((__Symbol)uField);    // on symbol
                else
                    cParam = Str(uField);

                c.Functions.logWrite( "Keine Datensätze bei Fieldget " + cParam );

                lNoData = true;
            }

            // Turns a symbol, string or column number into a field name, because the indexer and
            // Fields[...] below both look fields up by name.
            if ( IsSymbol( uField ) )
            {
                cField = Symbol2String((__Symbol)uField);
            }
            else
            {
                if ( IsString( uField ) )
                {
                    cField = (string)uField;
                }
                else if ( IsNumeric( uField ) )
                {
                    // A number is a 1-based position: 1 reads index 0 of the descriptor array, and
                    // its trimmed Name becomes the field name.
                    cField = AllTrim( (string)IVarGet(__Usual.ToObject(Fields.AsArray()[(int)uField-1]),"Name") );
                }
                else
                {
                    // Any other argument type raises a break through _Break, which leaves the
                    // method, so this empty string is never returned.
                    uRet = "";
                    _Break( __Usual._NIL );                // BREAK
                }
            }

            // The value is read only when records exist; otherwise value stays NIL.
            if ( !lNoData )
                value = this[cField];

            if ( !IsNil( value ) )                       // not NIL
            {
                // The column type decides whether the value needs date handling; all other types
                // are returned as the base class reads them.
                nType = (uint)Fields[cField].Type;

                switch ( nType )        //
                {
                    // For date and timestamp columns, a NIL or an empty string from the base read
                    // is replaced by the null date. Comparisons with __Date.NullDate(), such as
                    // the one in getAnrede, then see a date for those cases.
                    case (uint)ADODB.DataTypeEnum.adDate:         // 7
                    case (uint)ADODB.DataTypeEnum.adDBTimeStamp:  // 135
                    case (uint)ADODB.DataTypeEnum.adDBDate:       // 133
                        uRet = base.FieldGet(cField);
                        if ( IsNil( uRet ) )
                        {
                            uRet = __Date.NullDate();
                        }

                        if ( IsString( uRet ) && uRet == "" )    // is string and empty
                        {
                            uRet = __Date.NullDate();
                        }

                        break;
                    default:
                        uRet = base.FieldGet(cField);
                        break;
                }
            }

            else {
                // Value == NIL
                uRet = "";

                // For a NIL value the column type chooses the empty result: text, time, binary,
                // user-defined and GUID columns give "", boolean gives false, and all numeric
                // types give 0. Date types give the null date, COM object and chapter columns give
                // a null object, and any unlisted type gives "".
                nType = (uint)Fields[cField].Type;

                switch ( nType )        // switch 1
                {
                    case (uint)ADODB.DataTypeEnum.adChar:             // 129
                    case (uint)ADODB.DataTypeEnum.adWChar:            // 130
                    case (uint)ADODB.DataTypeEnum.adVarChar:          // 200
                    case (uint)ADODB.DataTypeEnum.adLongVarChar:      // 201
                    case (uint)ADODB.DataTypeEnum.adLongVarWChar:     // 203
                    case (uint)ADODB.DataTypeEnum.adBSTR:             // 8
                        uRet = "";
                        break;            // BREAK

                    case (uint)ADODB.DataTypeEnum.adBoolean:          // 11
                        uRet = false;
                        break;            // BREAK

                    case (uint)ADODB.DataTypeEnum.adDouble:           // 5
                    case (uint)ADODB.DataTypeEnum.adSingle:           // 4
                    case (uint)ADODB.DataTypeEnum.adCurrency:         // 6
                    case (uint)ADODB.DataTypeEnum.adNumeric:          // 131
                    case (uint)ADODB.DataTypeEnum.adDecimal:          // 14
                    case (uint)ADODB.DataTypeEnum.adVarNumeric:       // 139
                        uRet = 0;
                        break;            // BREAK

                    case (uint)ADODB.DataTypeEnum.adTinyInt:          // 16
                    case (uint)ADODB.DataTypeEnum.adSmallInt:         // 2
                    case (uint)ADODB.DataTypeEnum.adBigInt:           // 20
                    case (uint)ADODB.DataTypeEnum.adInteger:          // 3
                    case (uint)ADODB.DataTypeEnum.adUnsignedTinyInt:  // 17
                    case (uint)ADODB.DataTypeEnum.adUnsignedSmallInt: // 18
                    case (uint)ADODB.DataTypeEnum.adUnsignedBigInt:   // 21
                    case (uint)ADODB.DataTypeEnum.adUnsignedInt:      // 19
                        uRet = 0;
                        break;            // BREAK

                    case (uint)ADODB.DataTypeEnum.adDate:             // 7
                    case (uint)ADODB.DataTypeEnum.adDBDate:           // 133
                    case (uint)ADODB.DataTypeEnum.adDBTimeStamp:      // 135
                        uRet = __Date.NullDate();
                        break;            // BREAK

                    case (uint)ADODB.DataTypeEnum.adDBTime:           // 134
                        uRet = "";
                        break;            // BREAK

                    case (uint)ADODB.DataTypeEnum.adBinary:           // 128
                    case (uint)ADODB.DataTypeEnum.adVarBinary:        // 204
                    case (uint)ADODB.DataTypeEnum.adLongVarBinary:    // 205
                    case (uint)ADODB.DataTypeEnum.adUserDefined:      // 132
                        uRet = "";
                        break;            // BREAK

                    case (uint)ADODB.DataTypeEnum.adIUnknown:         // 13
                    case (uint)ADODB.DataTypeEnum.adIDispatch:        // 9
                        uRet = new __Usual( (object)null );
                        break;            // BREAK

                    case (uint)ADODB.DataTypeEnum.adGUID:             // 72
                        uRet = "";
                        break;            // BREAK

                    case (uint)ADODB.DataTypeEnum.adChapter:          // 136
                        uRet = new __Usual( (object)null );
                        break;            // BREAK

                    default:
                        uRet = "";
                        break;            // BREAK 1
                } // SWITCH 1
            }

            return uRet;
        } // FieldGet(uField)  -- VO.RecordSet  CLASS RecordSet
                                          // return value not specified

        // ============================================================  -- VO.RecordSet
        public override __Usual FieldPut(__Usual uField, __Usual uValue)
                                          // write value to field
                                          // param uField: Name oder Symbol des Feldes
                                          // param uValue: (new) value to set
                                          // ============================================================
        {
                                          // 'LOCAL' variables are usually used locally by functions and methods; 
                                          // they are recreated each time the function is called.
                                          //
            string cField = "";

            // While the value is written, errors are raised as breaks by BreakErrorBlock, and the
            // catch below discards them. The global error block is reinstalled afterwards.
            ErrorBlock( new BreakErrorBlock() );      // {|oErr| _Break(oErr)}

            try
            {                             // Begin
                // Only a symbol or a string is accepted as the field name; any other type becomes
                // "", and the lookup and write then run with that empty name.
                if ( IsSymbol( uField ) )        //
                {
                    cField = Symbol2String((__Symbol)uField);
                }
                else
                {
                    if ( IsString( uField ) )    // uField ist vom Typ STRING
                        cField = (string)uField;
                    else
                        cField = "";
                }

                switch ( (uint)Fields[cField].Type )          //
                {
                    // For date columns, a value that is not an object is cast to __Date and
                    // wrapped in AdoDateTime before writing. An object is passed through, and
                    // uValue is replaced by whatever the base FieldPut returns.
                    case (uint)ADODB.DataTypeEnum.adDate:          // 7
                    case (uint)ADODB.DataTypeEnum.adDBTimeStamp:   // 135
                    case (uint)ADODB.DataTypeEnum.adDBDate:        // 133
                        if ( IsObject( uValue ) ) 
                            uValue = base.FieldPut(cField, uValue);
                        else
                            base.FieldPut(cField, new __Usual(new AdoDateTime((__Date)uValue)));
                        break;
                    default:
                        // All other column types are written unchanged through the base class.
                        base.FieldPut(cField, uValue);
                        break;
                }
            } // CATCH(oError)
            catch ( Exception ) 
            {
                                          // Fehler wird verworfen
            }

            // Runs after the try block whether or not an error was discarded, so the global error
            // block is active again when the method returns.
            ErrorBlock( (Codeblock)brirevex.Functions.GetGlobal(new __Symbol("errorblock")) );        // globale Variable

            // Returns the caller's value, except in the object date case, where the base
            // FieldPut's return value is returned.
            return uValue;
        } // FieldPut(uField, uValue)  -- VO.RecordSet  CLASS RecordSet
                                          // return value not specified

        public virtual Xs2Ado.AdoFields getFields()   //
        {                        
            // Exposes the base class's field collection as Xs2Ado.AdoFields.
            return (Xs2Ado.AdoFields)base.Fields;
        }                                 // getFields
                                          // return value not specified

        // ============================================================
        public virtual __Usual getValueTransformList( params __Usual[] args )
                                          // 
                                          // - Param0 (string) : Name des Feldes für Idfield
                                          // - Param1 (string) : Name des Feldes für TextField
                                          // ============================================================
        {
            // Builds a list of {text, ID} pairs from two named columns; the text is trimmed and
            // the ID is returned as FieldGet gives it. Example: two rows give {{"Alpha", 1},
            // {"Beta", 2}}. An empty recordset gives an empty array.
            __Usual IDfield = args.Length >= 1 ? args[0] : __Usual._NIL;

            __Usual TextField = args.Length >= 2 ? args[1] : __Usual._NIL;

            {
                                          // 'LOCAL' variables are usually used locally by functions and methods; 
                                          // they are recreated each time the function is called.
                                          //
                __Array result = new __Array(new __Usual[] { });
                string cNewValue = "";

                // Rewinds before the loop, and again after it at the end, so the cursor is left on
                // the first record.
                this.MoveFirst();

                // Stops on EOF rather than counting RecordCount, so every row is read from the
                // first one on.
                while ( !this.EOF  )
                {
                                          // While-schleife
                    cNewValue = AllTrim( (string)this.FieldGet(TextField) );

                    AAdd(result, (__Usual)new __Array(new __Usual[] {(__Usual)cNewValue, this.FieldGet(IDfield)}));

                    this.MoveNext();
                }

                this.MoveFirst();

                return result;
            }
        }                                 // getValueTransformList([p1],[p2]) CLASS psAdoRecordSet
                                          // return value not specified

        // ============================================================
        public virtual void skip()            // skip
                                          // ============================================================
        {
            this.MoveNext();

            return;
        }                                 // skip() CLASS psAdoRecordSet
                                          // return value method

        // ============================================================
        public virtual __Usual toArray( params __Usual[] args )
                                          // gibt die Datensätze als zweidimensionales Array zurück
                                          // ============================================================
        {
                                          // 'LOCAL' variables are usually used locally by functions and methods; 
                                          // they are recreated each time the function is called.
                                          //
            __Array aResult = null;
            // Field descriptors, used only for the column count.
            __Array aFields = this.Fields.AsArray();

            // Returns NIL, not an empty array, when there are no records or no fields.
            if ( this.RecordCount == 0 || ALen(aFields) == 0 )
                return __Usual._NIL;

            // Creates a RecordCount by field-count array; rows and columns are 1-based in the
            // loops and converted to 0-based for indexing.
            aResult = ArrayNew((__Usual)this.RecordCount, (__Usual)ALen(aFields));

            this.MoveFirst();

            // Each cell is read through FieldGet by position, so NIL values arrive as typed empty
            // values. The cursor ends after the last record that was read.
            for ( int i = 1; (i <= this.RecordCount); i += 1)
            {
                for ( int y = 1; (y <= ALen(aFields)); y += 1 )
                {
                    ((IIndexer)aResult[i-1])[y-1] = this.FieldGet((__Usual)y);
                }

                this.MoveNext();
            }

            return aResult;
        }                                 // toArray([p1]) CLASS psAdoRecordSet
                                          // return value not specified

        // ============================================================
        private sealed class BreakErrorBlock : Codeblock
                                          // {|oErr| _Break(oErr)}
                                          // ============================================================
        {
            /// <summary>
            /// A code block that takes one parameter, the error object passed when a runtime error
            /// occurs.
            /// </summary>
            public BreakErrorBlock() : base( 1 )
            {
            }

            public override __Usual Eval( params __Usual[] args )
            {
                // Raises a break carrying the error object, which unwinds to the nearest catch;
                // inside FieldPut that is the catch that discards the error.
                return _Break( args.Length >= 1 ? args[0] : __Usual._NIL );
            }
        }                                 // CLASS BreakErrorBlock
    }                                     // CLASS psAdoRecordSet
}                                         // namespace galmeto.biblio
