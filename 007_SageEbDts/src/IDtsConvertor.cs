using System;
using System.Collections.Generic;
using System.Linq;

namespace Sage.Eb.Dts
{
    /// <summary>
    /// Converting Interface 
    /// provides basic methods to convert data using all other methods
    /// Updated to ths version (3.2): the conversion process has been 
    /// restructured in 3 steps: Validation, Load, Normalization
    /// </summary>
    public interface IDtsConvertor
    {
        /// <summary>
        /// Reads a generic file format (IO) 
        ///    datain is always a string with the Full Name (path+filename), and can be:
        ///         text file: Extended Data Format (eliot cx5)
        ///         binary file: camt 053, 054 (X), ebics (not implemented), mt940 (not implemented), dat (X)
        ///                      iso2007 extensions (not implemented)
        ///     the returned object is always a BankStatementList or GLList, only camt 054 and camt053
        ///     are supported. The conversion from 054 to GL is necessary.
        ///     A GL is a Bank Statement extended with some details
        /// </summary>
        /// <typeparam name="Ti"></typeparam>
        /// <typeparam name="To"></typeparam>
        /// <param name="fromSourceFormat"></param>
        /// <param name="dataIn"></param>
        /// <param name="dataOut"></param>
        /// <returns></returns>
        IOutcome<To> Import<Ti, To>(
            String fromSourceFormat,
            Ti dataIn, To dataOut);
        /// <summary>
        /// Returns the Entry Fields Dictionary, with name of field 
        /// as a key, and a EntryFieldInfo as a value
        /// infotype can be "bs" or "gl"
        /// </summary>
        /// <returns></returns>
        IOutcome<Dictionary<String, IEntryFieldInfo>> EntryFields(
            String infoType="bs");
        /// <summary>
        /// Returns a list containing source format available for convertion
        /// </summary>
        /// <returns></returns>
        IOutcome<List<ISourceFormat>> SupportedSourceFormats();
    }
}
