/*
 * COM interface with two methods: InitOffenerPosten takes a master dataset, and
 * OffenerPostenAusgleich takes two amounts, an AusgleichWaehrung string, three flags and a
 * Buchungsdatum, and returns a bool.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BpNT
{
	[Guid("C13A0982-20E3-4B28-8765-AB14027E0B09")]
	[TypeIdentifier]
	[ComImport]
	public interface IAutoSpecialOffenePosten : IAutoBase
	{
		[DispId(301)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void InitOffenerPosten(
			[In]
			[MarshalAs(UnmanagedType.Interface)]
			AutoDataSet MasterData);

		/// <summary>
		/// Both amounts are marshalled as COM CURRENCY, a fixed-point type with four decimal
		/// places, so finer decimal fractions do not cross unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(302)]
		bool OffenerPostenAusgleich(
			[In]
			[MarshalAs(UnmanagedType.Currency)]
			decimal AusgleichBetrag,
			[In]
			[MarshalAs(UnmanagedType.BStr)]
			string AusgleichWaehrung,
			[In]
			[MarshalAs(UnmanagedType.Currency)]
			decimal Skonto,
			[In]
			bool RestIstNachlass,
			[In]
			bool BuchSatzErstellen,
			[In]
			bool KreditKarteVerwenden,
			[In]
			DateTime Buchungsdatum);
	}
}
