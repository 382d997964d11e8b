/*
 * Extends a bulk delegate with a filter bit and a row filter over DataRow.
 */
namespace Telvinia.TE.DataSource {

	using System;
	using System.Data;
	using Telvinia.Data;
	using Telvinia.Data.Base;

	public interface IBulkFilterDelegate : IBulkDelegate {
		FilterBits bit { get; }
		FilterAbs<DataRow> Delegate { get; }
	}
}
