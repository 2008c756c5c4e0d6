/*
 * Data shapes that LitJson maps the online parameter JSON onto: a response with a status, a count,
 * a message and a list of name/value/remark entries.
 */
using System.Collections.Generic;

public class DGParamsData {
    public int code;
    public int dataCount;
    public string message;
    public List<DGParamUnit> dataList = new List<DGParamUnit>();
}

public class DGParamUnit
{
    public string name;
    public string value;
    public string remark;

    public DGParamUnit() { }

    public DGParamUnit(string name, string value, string remark)
    {
        this.name = name;
        this.value = value;
        this.remark = remark;
    }
}
