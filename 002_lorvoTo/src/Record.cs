/*
 * Reads a ZIP update package and unpacks it. Record.ReadNext parses one local entry and keeps its
 * stored bytes, and Install writes them under a folder. Section.ReadNext parses one central
 * directory header and keeps only the name. Both rely on Next, which steps back over a signature
 * that does not match, so the stream must be seekable.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

// The update package is a ZIP archive: Record is one local entry with its data,
// Section one entry of the central directory that follows them.
public partial class RecordReader
{
	private Stream _stream;
	private string _path;
	private bool _active;
	private bool _verbose;
	private List<Record> _records;
	private List<Section> _sections;
	private bool _disposed;
	private BinaryReader _reader;
}

public class Record
{
	/// <summary>
	/// Compression method from the entry header: 8 is deflate and 0 is stored.
	/// </summary>
	private int method;
	private byte[] data;

	public string FileName { get; private set; }

	internal static Record ReadNext(Stream input, bool verbose)
	{
		BinaryReader reader = new BinaryReader(input);
		// Returns null without consuming bytes when the next signature is not a local entry, for
		// example at the central directory.
		if (!Section.Next(reader, 0x04034b50))
		{
			return null;
		}
		// Skips the version-needed and flags fields.
		reader.ReadBytes(4);
		var record = new Record();
		record.method = reader.ReadUInt16();
		// Skips the time, date and CRC fields; the size read next is the compressed size, which is
		// the amount of data that follows.
		reader.ReadBytes(8);
		int size = reader.ReadInt32();
		reader.ReadInt32();
		int nameLength = reader.ReadUInt16();
		int extraLength = reader.ReadUInt16();
		record.FileName = Encoding.UTF8.GetString(Section.Read(reader, nameLength));
		Section.Read(reader, extraLength);
		record.data = Section.Read(reader, size);
		return record;
	}

	public void Install(string folder)
	{
		string path = Path.Combine(folder, FileName);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		// For an entry such as "docs/", the directory name of the combined path is the docs folder
		// itself, so it is created before this return.
		if (FileName.EndsWith("/"))
		{
			return;
		}
		using (Stream output = File.Create(path))
		using (Stream input = new MemoryStream(data))
		{
			if (method == 8)
			{
				using (var inflater = new DeflateStream(input, CompressionMode.Decompress))
				{
					inflater.CopyTo(output);
				}
			}
			else if (method == 0)
			{
				input.CopyTo(output);
			}
			else
			{
				throw new InvalidDataException(method.ToString());
			}
		}
	}
}

public class Section
{
	public string FileName { get; private set; }

	internal static Section ReadNext(Stream input, bool verbose)
	{
		BinaryReader reader = new BinaryReader(input);
		if (!Next(reader, 0x02014b50))
		{
			return null;
		}
		// The 24 skipped bytes run from version-made-by through the uncompressed size; the 12
		// skipped bytes below cover the disk number, both attribute fields and the local header
		// offset.
		reader.ReadBytes(24);
		int nameLength = reader.ReadUInt16();
		int extraLength = reader.ReadUInt16();
		int commentLength = reader.ReadUInt16();
		reader.ReadBytes(12);
		var section = new Section();
		section.FileName = Encoding.UTF8.GetString(Read(reader, nameLength));
		Read(reader, extraLength + commentLength);
		return section;
	}

	// reads the signature; when it is not the one asked for, the stream goes back
	internal static bool Next(BinaryReader reader, uint signature)
	{
		// Fewer than four bytes left counts as no match, not as an error.
		if (reader.BaseStream.Length - reader.BaseStream.Position < 4)
		{
			return false;
		}
		if (reader.ReadUInt32() == signature)
		{
			return true;
		}
		reader.BaseStream.Seek(-4, SeekOrigin.Current);
		return false;
	}

	internal static byte[] Read(BinaryReader reader, int count)
	{
		byte[] bytes = reader.ReadBytes(count);
		// A short read means the archive is truncated, so the method throws instead of returning
		// partial data.
		if (bytes.Length < count)
		{
			throw new EndOfStreamException();
		}
		return bytes;
	}
}
