/*
 * Base for loggers that write each submitted item to a file whose directory, subdirectory and base
 * name may carry {token} placeholders or a name preset. Before each item, OnSubmitting picks the
 * path, closes the old stream if the path changed, and opens a stream. After the item, OnSubmitted
 * closes the stream unless KeepFileOpen is set. A (n) suffix is added to the name, numbered from
 * the highest suffix already on disk, and is raised by one when appends are not allowed and the
 * file exists. ResetState copies LoggerOptions into boolean fields, and Execute closes the stream
 * and clears the chosen path, so the next item resolves it again.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

using Lorvirix;
using Lorvirix.Diagnostics;

using IPS7Lnk.Advanced;

internal abstract partial class FileLoggerBase : TrackedOperation
{
	/// <summary>
	/// Directory as set, before placeholder expansion; a blank value falls back to "." when
	/// resolved.
	/// </summary>
	private String _Path;
	/// <summary>
	/// Number used as the (n) suffix; 0 means the name has no suffix.
	/// </summary>
	private Int32 _FileIndex;
	private String _FileName;
	/// <summary>
	/// Full path, with extension, of the file last opened; null before the first item and again
	/// after Execute.
	/// </summary>
	private String _ValidFilePath;

	private FileStream _FileStream;
	private FileLoggerMode _FileWritingMode;

	/// <summary>
	/// These four flags are copied from _Options in ResetState, so a change to the options has no
	/// effect until ResetState runs again.
	/// </summary>
	private Boolean _ResolvePathOnWrite;
	private Boolean _ResolvePathOnOpen;
	private Boolean _KeepFileOpen;
	private Boolean _CanAppend;

	private LoggerOptions _Options;
	private NamedItemCollection<String> _Placeholders;
	/// <summary>
	/// Set on the first open and cleared only by Execute, so ResolvePathOnOpen resolves the path
	/// only until a file has been opened.
	/// </summary>
	private Boolean _FileIsOpened;
	private String _SubDirectory;

	protected abstract String GetExtension();
	protected FileLoggerBase()
	{
		_Path = Environment.CurrentDirectory;

		_FileName = Path.GetFileNameWithoutExtension(Path.GetRandomFileName());
		_Options = LoggerOptions.AllowAppends;
		_Placeholders = new NamedItemCollection<String>();
	}
	/// <summary>
	/// Matches {attribute} or {attribute:format}; the attribute is letters only, and the format
	/// runs lazily to the first closing brace, so "{ss:ssfff}" gives attribute ss and format ssfff.
	/// </summary>
	private static readonly Regex RegExExpandedAttribute = new Regex(@"(\{(?<attribute>[a-zA-Z]+)(:(?<format>.+?))?\})", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);

	public String GetDirectory()
	{
		return _Path;
	}
	public void SetDirectory(String value)
	{
		_Path = value.TrimToEmpty();
	}

	public String GetFileBaseName()
	{
		return _FileName;
	}
	public void SetFileBaseName(String value)
	{
		// A blank name is replaced by a new random one, so the base name is never null.
		_FileName = value.TrimToNull();
		if(_FileName == null)
			_FileName = Path.GetFileNameWithoutExtension(Path.GetRandomFileName());
	}

	public override Boolean IsStarted
	{
		// True only while a stream is open, so without KeepFileOpen it is false between items.
		get { return base.IsStarted && _FileStream != null; }
	}
	public FileLoggerMode GetMode()
	{
		return _FileWritingMode;
	}
	public void SetMode(FileLoggerMode value)
	{
		// An undefined value throws InvalidEnumArgumentException.
		value.EnsureDefined(@"value");
		_FileWritingMode = value;
	}

	public LoggerOptions GetOptions()
	{
		return _Options;
	}
	public void SetOptions(LoggerOptions value)
	{
		_Options = value;
	}

	public NamedItemCollection<String> GetPlaceholders()
	{
		return _Placeholders;
	}

	public String GetSubDirectory()
	{
		return _SubDirectory;
	}
	public void SetSubDirectory(String value)
	{
		_SubDirectory = value.TrimToNull();
	}

	protected String GetFilePath()
	{
		return _ValidFilePath;
	}
	protected FileStream GetStream()
	{
		return _FileStream;
	}

	/// <summary>
	/// Preview of the target directory with placeholders expanded; it does not replace invalid
	/// characters, and if GetFullPath throws, the relative combination is returned as it is.
	/// </summary>
	public String ResolveDirectory()
	{
		var path = ExpandPlaceholders(_Path).TrimToNull() ?? @".";
		path = System.IO.Path.Combine(path, ExpandPlaceholders(_SubDirectory));

		try
		{
			return System.IO.Path.GetFullPath(path);
		}
		catch
		{
			return path;
		}
	}
	/// <summary>
	/// Preview of the file path without any (n) suffix; invalid characters in the directory and
	/// name become underscores.
	/// </summary>
	public String ResolveFullPath()
	{
		var path = ResolveDirectory();
		var fileName = ExpandPlaceholders(_FileName);

		// Leading dots are stripped and a single dot is added, so "csv" and ".csv" both give
		// ".csv", and an empty extension leaves a bare dot.
		var extension = @"." + (GetExtension().TrimToNull() ?? @"").TrimStart('.');

		var realPath = System.IO.Path.Combine(GetRealPath(path), GetRealFileName(fileName));

		try
		{
			return System.IO.Path.GetFullPath(realPath + extension);
		}
		catch
		{
			return realPath + extension;
		}
	}
	protected sealed override void OnSubmitted(Object state)
	{
		base.OnSubmitted(state);

		if(!_KeepFileOpen)
			CloseFileStream();
	}
	protected sealed override void OnSubmitting(Object item)
	{
		base.OnSubmitting(item);

		var lastFilePath = _ValidFilePath;
		var newFilePath = _ValidFilePath;

		// A new path is computed on the first item, on every item with ResolvePathOnWrite, or
		// until the first open with ResolvePathOnOpen; otherwise the last path is reused.
		if(lastFilePath == null || _ResolvePathOnWrite || (_ResolvePathOnOpen && !_FileIsOpened))
			newFilePath = GetNextFilePath();

		if(lastFilePath != newFilePath)
		{
			// A changed path closes the old stream and clears the completion flag, so Truncate
			// mode empties the new file once.
			CloseFileStream();
			ResetCompleted(false);
		}

		// Opens a file only if no stream is open, so with KeepFileOpen and an unchanged path the
		// same stream is kept.
		OpenFileStream(newFilePath);
	}

	protected virtual void OnClose() { }
	/// <summary>
	/// Closes the open stream, if any, so the next write opens the file again.
	/// </summary>
	private void CloseFileStream()
	{
		if(_FileStream == null)
			return;

		OnClose();
		_FileStream.Dispose();
		_FileStream = null;
	}
	protected Boolean IsFileEmpty()
	{
		var length = _FileStream?.Length;
		// Empty only when the stream is missing or has zero length and the file also exists on
		// disk with zero length; a file that does not exist counts as not empty.
		return (length == null || length == 0) && (File.Exists(_ValidFilePath) && new FileInfo(_ValidFilePath).Length == 0);
	}

	protected virtual void OnOpen() { }
	protected override void ResetState()
	{
		base.ResetState();
		_ResolvePathOnWrite = (_Options & LoggerOptions.ResolvePathOnWrite) == LoggerOptions.ResolvePathOnWrite;
		_ResolvePathOnOpen = (_Options & LoggerOptions.ResolvePathOnOpen) == LoggerOptions.ResolvePathOnOpen;
		_KeepFileOpen = (_Options & LoggerOptions.KeepFileOpen) == LoggerOptions.KeepFileOpen;
		_CanAppend = (_Options & LoggerOptions.AllowAppends) == LoggerOptions.AllowAppends;
	}
	protected override void Execute()
	{
		base.Execute();
		// Closing the stream and clearing the path and index makes the next item resolve and open
		// a file anew.
		CloseFileStream();
		_FileIndex = 0;
		_ValidFilePath = null;
		_FileIsOpened = false;
	}
	private String GetNextFilePath()
	{
		String lastPath = _ValidFilePath;

		var directory = ExpandPlaceholders(_Path).TrimToNull() ?? @".";
		directory = System.IO.Path.Combine(directory, ExpandPlaceholders(_SubDirectory));
		var fileName = ExpandPlaceholders(_FileName);

		var extension = @"." + (GetExtension().TrimToNull() ?? @"").TrimStart('.');

		var basePath = System.IO.Path.Combine(GetRealPath(directory), GetRealFileName(fileName));
		var newPath = basePath;

		// Whenever the path differs from the last one used, the index is found again from the
		// files on disk.
		if(lastPath != newPath)
			_FileIndex = 0;

		if(_FileIndex == 0)
			_FileIndex = GetFileIndex(directory, fileName, extension);

		if(_FileIndex != 0)
			newPath = StringHelper.Format(@"{0}({1})", basePath, _FileIndex);

		// Example: with base C:\logs\run and extension .log, files run(1).log and run(3).log on
		// disk give index 3; if appends are not allowed and run(3).log exists, the result becomes
		// run(4).log. With no numbered files the index stays 0, and an existing run.log then
		// yields run(1).log.
		if(!_CanAppend && File.Exists(newPath + extension))
			_FileIndex++;

		if(_FileIndex != 0)
			newPath = StringHelper.Format(@"{0}({1})", basePath, _FileIndex);

		return newPath + extension;
	}
	/// <summary>
	/// Returns the highest number found inside the last pair of parentheses among the logger's own
	/// numbered files (name(n) with its extension), or 0 when there is none.
	/// </summary>
	private Int32 GetFileIndex(String path, String searchPattern, String extension)
	{
		var result = 0;
		var index = 0;

		if(Directory.Exists(path))
		{
			// The name(*).ext pattern lets the file system do the filtering; text between the last
			// '(' and the last ')' that is not an integer is skipped.
			var files = Directory.GetFiles(path, searchPattern + @"(*)" + extension);

			foreach(var item in files)
			{
				index = item.LastIndexOf('(');

				if(index != -1)
				{
					var end = item.LastIndexOf(')');

					if(index < end)
					{
						var indexText = item.Substring(index + 1, end - (index + 1));

						var currentIndex = 0;
						if(Int32.TryParse(indexText, out currentIndex) && (result < currentIndex))
							result = currentIndex;
					}
				}
			}
		}
		return result;
	}
	private void OpenFileStream(String path)
	{
		// Only the first call after a close opens a file; later calls keep the current stream and
		// path.
		if(_FileStream == null)
		{
			_ValidFilePath = path;

			var directory = System.IO.Path.GetDirectoryName(_ValidFilePath);

			if(!Directory.Exists(directory))
				Directory.CreateDirectory(directory);

			if(Directory.Exists(directory))
			{
				// OpenOrCreate keeps existing content, and FileShare.Read lets other readers open
				// the file while it is being written.
				_FileStream = File.Open(_ValidFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);

				// Truncate empties the file on the first open after the completion flag is cleared
				// and appends after that; TruncateOnWrite empties it on every open; Append seeks
				// to the end; any other mode leaves the position at 0, so writes overwrite from
				// the start.
				if(_FileWritingMode == FileLoggerMode.Truncate)
				{
					if(IsCompleted)
						_FileStream.Seek(0, SeekOrigin.End);
					else
						_FileStream.SetLength(0);
				}
				else if(_FileWritingMode == FileLoggerMode.TruncateOnWrite)
					_FileStream.SetLength(0);
				else if(_FileWritingMode == FileLoggerMode.Append)
					_FileStream.Seek(0, SeekOrigin.End);

				OnOpen();
				_FileIsOpened = true;
			}
		}
	}
	private static String GetRealPath(String path)
	{
		foreach(var item in System.IO.Path.GetInvalidPathChars())
			path = path.Replace(item, '_');

		return path;
	}

	private static String GetRealFileName(String fileName)
	{
		foreach(var item in System.IO.Path.GetInvalidFileNameChars())
			fileName = fileName.Replace(item, '_');

		return fileName;
	}

	private String GetFileNameString(Match match)
	{
		var result = String.Empty;

		var attribInner = match.Groups[@"attribute"].Value;

		// A placeholder keyed by the bare attribute wins, then one keyed by the whole token such
		// as "{Name}"; keys are compared case-sensitively.
		if(_Placeholders.Contains(attribInner))
			result = _Placeholders[attribInner].Value;
		else if(_Placeholders.Contains(match.Value))
			result = _Placeholders[match.Value].Value;
		else
		{
			var attribFormat = match.Groups[@"format"].Value;
			if(attribFormat.Length == 0)
				attribFormat = null;

			String format = null;
			var isDateTime = false;
			if(attribInner.EqualsIgnoreCase(@"dd"))
			{
				format = attribFormat ?? @"dd";
				isDateTime = true;
			}
			else if(attribInner.EqualsIgnoreCase(@"hh"))
			{
				format = attribFormat ?? @"HH";
				isDateTime = true;
			}
			else if(attribInner.EqualsIgnoreCase(@"mm"))
			{
				format = attribFormat ?? @"mm";
				isDateTime = true;
			}
			else if(attribInner.EqualsIgnoreCase(@"ss"))
			{
				format = attribFormat ?? @"ss";
				isDateTime = true;
			}
			else if(attribInner.EqualsIgnoreCase(@"somonth"))
			{
				format = attribFormat ?? @"MM";
				isDateTime = true;
			}
			else if(attribInner.EqualsIgnoreCase(@"soyear"))
			{
				format = attribFormat ?? @"yyyy";
				isDateTime = true;
			}
			else if(attribInner.EqualsIgnoreCase(@"soyearday"))
			{
				format = attribFormat ?? @"dd";
				isDateTime = true;
			}

			// Date tokens use the current time, with the default format unless the token supplies
			// one; a FormatException leaves the token empty.
			if(isDateTime)
			{
				try
				{
					result = DateTimeExtensions.ToUICultureFormat(DateTime.Now, format);
				}
				catch(FormatException)
				{
				}
			}
			else
			{
				// An unknown token loses only its braces, so "{Foo:bar}" becomes "Foo:bar", and
				// "{Name}" stays "Name" when no Name placeholder exists.
				if(String.IsNullOrEmpty(attribFormat))
					result = attribInner;
				else
					result = String.Format(@"{0}:{1}", attribInner, attribFormat);
			}
		}

		return result;
	}
	private String ExpandPlaceholders(String value)
	{
		// A preset applies only when the whole trimmed value equals it; token replacement then
		// runs on the expanded text.
		value = ExpandPreset(value.TrimToEmpty());

		if(value.Length != 0)
			value = RegExExpandedAttribute.Replace(value, GetFileNameString);

		return value.TrimToEmpty();
	}
	/// <summary>
	/// The name presets that the channel settings store, as placeholders; "Name" is the log name.
	/// </summary>
	private static String ExpandPreset(String value)
	{
		// @DATETIME gives year, month and day digits; the millisecond forms add hours, minutes,
		// seconds and three fraction digits.
		switch(value)
		{
			case @"@DATETIME":
				return @"{soyear}{somonth}{dd}";
			case @"@DATETIMEWITHMILLISECONDS":
				return @"{soyear}{somonth}{dd}_{hh}{mm}{ss:ssfff}";
			case @"@CHANNELNAMEWITHDATETIME":
				return @"{Name}_{soyear}{somonth}{dd}";
			case @"@CHANNELNAMEWITHMILLISECONDS":
				return @"{Name}_{soyear}{somonth}{dd}_{hh}{mm}{ss:ssfff}";
		}
		return value;
	}
}
