/*
 * Filters rows by checking one field's value against FilterTextData, reading values through a
 * supplied getter so that it works for any row type.
 */
using System;
using System.Data;

namespace Telvinia.Data.Base;

public class FilterText<row> : FilterAbs<row>
{
    private readonly FilterTextData textFilterData;

    private readonly Func<row, string, object> propGetter;

    public bool HasCT { get; private set; }

    public string Field => textFilterData.Field;

    public string Text => textFilterData.FilterText;

    public FilterText(FilterTextData d, bool hasCT, Func<row, string, object> propGetter)
    {
        this.propGetter = propGetter;
        textFilterData = d;
        HasCT = hasCT;
    }

    public override bool lineDelegate(row a)
    {
        // With HasCT, the field is converted to a string and passed with the row's "contenttype"
        // value to StringOpsXML before the check; without it, the raw value is checked.
        object o = (HasCT ? StringOpsXML.TagNatToTelviniaTT(propGetter(a, "contenttype").toContentType(), propGetter(a, textFilterData.Field).ToString()) : propGetter(a, textFilterData.Field));
        return textFilterData.Check(o);
    }
}
