namespace RalleTia.Core.Settings;

/// <summary>The device role for this install.</summary>
public enum TransferMode { Send, Receive }

/// <summary>
/// How the folder structure is laid out below the destination root.
/// </summary>
public enum SubfolderFormat
{ None, Year, Month, Date, YearMonth, YearDate, YearMonthDay, Custom }

/// <summary>How image files inside the destination are named.</summary>
public enum FileNameStyle
{ Filename, DateTime, Sequential, Custom }
