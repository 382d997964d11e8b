/*
 * Combines row names, a column descriptor and a set of text groups into a table-like structure.
 * Row i of every group is that group's i-th category list, so getLine gathers one row across all
 * groups. The static lists are preset label sets.
 */
using Telvinia.Component;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.Base
{
    public class AngebotTextGroups : AngebotTextGroupsIF<AngebotTextGroup>, AngebotTextGroupsIF1
    {
        public static List<string>   zzz;
        public List<string>     RowNames            { get; }
        public int              RowCount            => RowNames.Count();
        public string           getRowName (int i)  => RowNames[i];   

        public AngebotGroupCols      Cols                { get; }
        /// <summary>
        /// The result has one entry per group, each entry being that group's list at position i; an
        /// i beyond any group's categories throws.
        /// </summary>
        public List<List<string      >> getLine  (int i)                 => Trips.Select((AngebotTextGroup p) => p[i]).ToList();

        public static List<string>   Optima     = new List<string>() { "Oberfläche" , "Archestra Symbols", "Audittrail / XLSX" };
        public static List<string>   OptimaKurz = new List<string>() {                                     "Audittrail / XLSX" };
        public static List<string>   OptPara    = new List<string>() { "Oberfläche" , "Bibliotheken", "Alarme", "Audittrail / XLSX", "Reports"     , "Parameter Files" };
        public static List<string>   WCF2       = new List<string>() { "Screen"     , "Other"       , "Messages", "Info" };
        public static List<string>   WCF        = new List<string>() { "Oberfläche" , "Meldungen"   , "Andere" };

        // Ränge sind per Konstruktor unveränderbar
        public AngebotTextGroups(List<string> rowNames , AngebotGroupCols cols , List<AngebotTextGroup> trips) 
        {
            Cols     = cols;                    // Pakete unveränderbar
            // ToArray builds a new array, so later adding or removing items in the caller's list
            // does not change Trips.
            Trips    = trips.ToArray  ();       // Pakete unveränderbar
            RowNames = rowNames; // Ränge  unveränderbar
        }

        public AngebotTextGroup[] Trips { get; }
        /// <summary>
        /// Starts from an empty list and folds the category lists of every group into it through
        /// exAppendNew, in group order.
        /// </summary>
        public List<string>       All   => Trips.Aggregate( new List<string>() , ( l , t) => l.exAppendNew<string>(t.FileCategories)).ToList();

    }
}
