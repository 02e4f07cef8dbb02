/// <summary>
/// Exception that records the line and column where parsing failed; the message ends with "At
/// (line,column)", and Line/LineNumber and Column/ColumnNumber return the same two values.
/// </summary>
internal class ParseException : System.SystemException
{
    private int line;
    private int column;

    public int Line { get { return this.line; }}

    public int Column { get { return this.column; }}

    public int ColumnNumber { get { return this.column; }}

    public int LineNumber { get { return this.line; }}

    public ParseException(string msg, int line, int column) : base(string.Format("{0}. At ({1},{2})", msg, line, column))
    {
        this.line = line;
        this.column = column;
    }
}
