/*
 * Reads a file eagerly, taking all records and then all sections from one stream that is opened
 * lazily, and lets callers enumerate the records. The stream stays open after Open returns, until
 * Dispose releases it.
 */
using System.Collections.Generic;
using System.IO;
using System;
using System.Collections;

public partial class RecordReader : IEnumerable<Record>, IDisposable
{
	/// <summary>
	/// Opens the file on first use and then reuses that stream, so section reads continue where
	/// record reads ended.
	/// </summary>
	private Stream InputStream
	{
		get
		{
			if (_stream == null)
			{
				_stream = File.OpenRead(_path);
			}
			return _stream;
		}
	}

	private RecordReader()
	{
		_active = true;
	}

	public static RecordReader Open(string path)
	{
		return Open(path, false);
	}

	public static RecordReader Open(string path, bool verbose)
	{
		var reader = new RecordReader();
		reader._verbose = verbose;
		reader._path = path;
		reader._records = new List<Record>();

		try
		{
			Record record;
			while ((record = Record.ReadNext(reader.InputStream, reader._verbose)) != null)
			{
				if (reader._verbose)
				{
					Console.WriteLine("", record.FileName);
				}
				reader._records.Add(record);
			}

			reader._sections = new List<Section>();

			Section section;
			// Runs only after record reading hits null, because both loops read in order from the
			// same stream position.
			while ((section = Section.ReadNext(reader.InputStream, reader._verbose)) != null)
			{
				if (reader._verbose)
				{
					Console.WriteLine("", section.FileName);
				}
				reader._sections.Add(section);
			}
		}
		catch
		{
			// Releases the opened stream before rethrowing, since the caller never receives this
			// reader.
			reader.Dispose();
			throw;
		}

		return reader;
	}

	public IEnumerator<Record> GetEnumerator()
	{
		foreach (var record in _records)
		{
			yield return record;
		}
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	~RecordReader()
	{
		Dispose(false);
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Repeated calls do nothing; streams are released only when disposing is true, never from the
	/// finalizer.
	/// </summary>
	protected virtual void Dispose(bool disposing)
	{
		if (_disposed)
		{
			return;
		}
		if (disposing)
		{
			if (_stream != null)
			{
				_stream.Dispose();
				_stream = null;
			}
			if (_reader != null)
			{
				_reader.Dispose();
				_reader = null;
			}
		}
		_disposed = true;
	}
}
