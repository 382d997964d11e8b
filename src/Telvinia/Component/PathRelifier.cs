/*
 * Converts between absolute paths and paths relative to a reference folder by working on segment
 * lists. Any exception is logged through ErrHnd.FAIL and null is returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using S = Telvinia.Resources.S;

namespace Telvinia.Component
{
public static class PathRelifier
{
	//Fullname Path to File with Name
	//Relative Path whithout Name
	public static string unRelifyPath(DirectoryInfo refePath, string subjPath)
	{
		try {
			if(string.IsNullOrEmpty(subjPath))
				return string.Empty;

			var sa_subj = subjPath.Split(S.PATH.bsa, StringSplitOptions.RemoveEmptyEntries).ToList();
			// A subject starting with a drive is already absolute and comes back as given.
			if(Telvinia.Resources.RxCol.isDrive.IsMatch(sa_subj[0]))
				return subjPath;

			var sa_refe = refePath.FullName.exTIASplit();

			var ANS = new List<string>();
			while (sa_subj.Count > 0) {
				if (sa_subj[0] != "..") break;
                ANS.Add(sa_subj[0]);
                sa_subj.RemoveAt(0);
			}

		    // Each leading ".." drops one trailing reference segment: reference C:\a\b\c with
		    // ..\..\x\y.txt keeps [C:,a] and appends [x,y.txt]; more ".." than reference segments
		    // throws and yields null.
		    var trmRef = sa_refe.GetRange(0, sa_refe.Count - ANS.Count);
		    trmRef.AddRange(sa_subj);
		    return S.PATH.join(trmRef);
		} catch (Exception e) {
			ErrHnd.FAIL(ExString.exFmt("Could not build Absolute Path from \"{0}\"", subjPath, refePath.FullName), e);
			return null;
		}
	}


	public static string RelifyPath(DirectoryInfo refePath, string subjPath)
	{
		try {
			if(string.IsNullOrEmpty(subjPath))
				return string.Empty;

			// Lower-cased copies decide matching, so case is ignored, while the original-case
			// copies supply the result segments.
			var sa_refe1 = refePath.FullName.ToLower().exTIASplit();
			var sa_refe2 = refePath.FullName.exTIASplit();
			var sa_subj1 = subjPath.ToLower().exTIASplit();
			var sa_subj2 = subjPath.exTIASplit();

			if(!Telvinia.Resources.RxCol.isDrive.IsMatch(sa_refe1[0]) || !Telvinia.Resources.RxCol.isDrive.IsMatch(sa_subj1[0]))
			    throw new Exception();
			// Paths on different drives have no relative form; the subject comes back lower-cased.
			if(sa_refe1[0] != sa_subj1[0])
				return subjPath.ToLower();
            
			var comAncPrt = 0;

			for (var i = 0; i < Math.Min(sa_refe1.Count, sa_subj1.Count); i++) {
				if (sa_refe1[i] != sa_subj1[i]) break;
				comAncPrt = i + 1;
			}

		    // With reference C:\a\b and subject C:\a\x\f.txt, two segments match, leaving [b] to
		    // climb out of and [x,f.txt] to append.
		    var refeRest = sa_refe2.GetRange(comAncPrt, sa_refe2.Count - comAncPrt);
		    var subjRest = sa_subj2.GetRange(comAncPrt, sa_subj2.Count - comAncPrt);
            return S.PATH.upi(refeRest.Count) + S.PATH.join(subjRest);

		} catch (Exception e) {
			ErrHnd.FAIL(ExString.exFmt("Could not build Relative Path from: \n\"{0}\" in:\n{1} ", subjPath, refePath.FullName), e);
			return null;
		}
	}
}
}
