/*
 * COM enumeration of field definition kinds, with implicit values from 0 for fdaChar to 22 for
 * fdaGUID, so the member order must not change.
 */
using System;
using System.Runtime.InteropServices;

namespace BpNT
{
	[TypeIdentifier("c74fb8f0-a6ef-11d2-b95e-004005232b30", "BpNT.FeldDefArt")]
	[Guid("5B48E311-2ED7-11D3-BA03-004005232B30")]
	public enum FeldDefArt
	{
		fdaChar,
		fdaByte,
		fdaBoolean,
		fdaSmallInt,
		fdaAutoInc,
		fdaInteger,
		fdaSingle,
		fdaDouble,
		fdaDate,
		fdaTime,
		fdaDateTime,
		fdaString,
		fdaArray,
		fdaBild,
		fdaBlobTable,
		fdaInfo,
		fdaBlob,
		fdaStringList,
		fdaBpDataSet,
		fdaTable,
		fdaFilterBits,
		fdaUnicodeString,
		fdaGUID
	}
}
