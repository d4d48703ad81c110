/*
 * Reads width, height and runtime from the headers of .avi and .mkv files and pairs them with the
 * file's lowercase path, timestamp and size. AnalyzeFile picks a parser by extension. Each parser
 * wraps the file stream in a BufferedStream, and its GetBlock walks the container from the start
 * to the chunk or element named by a path and returns the payload bytes. The ReadLong and
 * ReadFloat helpers then decode those bytes. If any required block is absent, the analysis returns
 * null.
 */
using System;
using System.IO;
using System.Linq;

namespace ROrganizer.Client
{
	public class MetaEntry
	{
		public FileEntry File { get; set; }
		public MetaInfo Info { get; set; }
	}

	public class MetaFacility
	{
		/// <summary>
		/// The extension is matched case-insensitively; any extension other than .avi or .mkv gives
		/// null.
		/// </summary>
		public MetaEntry AnalyzeFile(string file)
		{
			switch (Path.GetExtension(file.ToLower()))
			{
				case ".avi": return AnalyzeAviFile(file);
				case ".mkv": return AnalyzeMatroskaFile(file);
				default: return null;
			}
		}

		private MetaEntry AnalyzeAviFile(string file)
		{
			using (var stream = File.OpenRead(file))
			using (var riff = new RiffParser(stream))
			{
				var avih = riff.GetBlock("AVI ", "hdrl", "avih");
				var strh = riff.GetBlock("AVI ", "hdrl", "strl", "strh");

				if (avih == null || strh == null) return null;

				// Values are little-endian 32-bit reads at byte offsets 0, 32 and 36 of avih and
				// offset 32 of strh.
				var microsecondsPerFrame = riff.ReadLong(avih);
				var frames = riff.ReadLong(strh, 32);

				// Runtime is frames times microseconds per frame divided by one million, then
				// rounded: 150000 frames at 40000 each give 6000.
				return new MetaEntry
				{
					File = new FileEntry
					{
						Path = file.ToLower(),
						Timestamp = FileEnumerator.GetFileTimestamp(file)
					},
					Info = new MetaInfo
					{
						Size = FileEnumerator.GetFileSize(file),
						Width = (int)riff.ReadLong(avih, 32),
						Height = (int)riff.ReadLong(avih, 36),
						Runtime = (int)Math.Round((decimal)frames * ((decimal)microsecondsPerFrame / 1000000))
					},
				};
			}
		}

		private MetaEntry AnalyzeMatroskaFile(string file)
		{
			using (var stream = File.OpenRead(file))
			using (var matroska = new MatroskaParser(stream))
			{
				// Path entries are element IDs with the length marker already removed, as the
				// GetBlock remarks describe; each call rescans from the start of the file.
				var pixelWidth = matroska.GetBlock(0x8538067, 0x654AE6B, 0x0000002E, 0x00000060, 0x00000030);
				var pixelHeight = matroska.GetBlock(0x8538067, 0x654AE6B, 0x0000002E, 0x00000060, 0x0000003A);
				var timecodeScale = matroska.GetBlock(0x8538067, 0x549A966, 0x000AD7B1);
				var duration = matroska.GetBlock(0x8538067, 0x549A966, 0x00000489);

				if (pixelWidth == null || pixelHeight == null || timecodeScale == null || duration == null) return null;

				// Runtime is the timecode scale times the duration divided by 1e9, then rounded: a
				// scale of 1000000 and a duration of 5400000.0 give 5400.
				return new MetaEntry
				{
					File = new FileEntry
					{
						Path = file.ToLower(),
						Timestamp = FileEnumerator.GetFileTimestamp(file)
					},
					Info = new MetaInfo
					{
						Size = FileEnumerator.GetFileSize(file),
						Width = (int)matroska.ReadLong(pixelWidth),
						Height = (int)matroska.ReadLong(pixelHeight),
						Runtime = (int)Math.Round(matroska.ReadLong(timecodeScale) * matroska.ReadFloat(duration) / 1000000000),
					},
				};
			}
		}

		/// <summary>
		/// Walks RIFF chunks, each a four-character code followed by a little-endian 32-bit size.
		/// </summary>
		private class RiffParser : IDisposable
		{
			readonly Stream inner;
			readonly BufferedStream buffered;

			public RiffParser(Stream file, int? buffsize = null)
			{
				inner = file;
				buffered = new BufferedStream(file, buffsize ?? 8192);
			}

			/// <summary>
			/// path names one chunk code per nesting level. After a match short of the last level,
			/// level advances and the next header read is the first child. Chunks that don't match
			/// are skipped, plus one pad byte when the size is odd. The result is null if the path
			/// is not found or the final chunk claims more bytes than remain.
			/// </summary>
			public byte[] GetBlock(params string[] path)
			{
				var level = 0;
				buffered.Seek(0, SeekOrigin.Begin);

				while (buffered.Position < buffered.Length)
				{
					var fourCC = ReadString(4);
					var fourCCChunkSize = ReadLong();

					// RIFF forms and LIST chunks require an extra peak
					if (fourCC == "RIFF" || fourCC == "LIST") 
						fourCC = ReadString(4);

					// Return block if requested, else descend
					if (fourCC == path[level] && path.Length == level + 1) 
					{
						if (fourCCChunkSize > buffered.Length - buffered.Position) return null;
						return ReadBytes((int)fourCCChunkSize);
					}
					else if (fourCC == path[level] && path.Length > level + 1) 
						level++;
					else buffered.Seek(fourCCChunkSize + fourCCChunkSize % 2, SeekOrigin.Current);
				}

				// Block not found in file
				return null;
			}

			private string ReadString(int bytes, bool rewind = false) { return System.Text.Encoding.UTF8.GetString(ReadBytes(bytes, rewind)); }
			private long ReadLong(bool rewind = false) { return ReadLong(ReadBytes(4, rewind)); }

			/// <summary>
			/// Decodes four bytes from index upward as little-endian: 40 9C 00 00 gives 0x9C40,
			/// which is 40000.
			/// </summary>
			public long ReadLong(byte[] array, int index = 0)
			{
				long result = 0;

				for (var i = 3 + index; i >= index; i--)
				{
					result = (result * 256) + array[i];
				}

				return result;
			}
			
			/// <summary>
			/// Read may return fewer bytes than asked, so the loop continues until count is filled
			/// and throws EndOfStreamException at the end of the stream; rewind seeks back so the
			/// bytes are only peeked.
			/// </summary>
			private byte[] ReadBytes(int count, bool rewind = false)
			{
				var result = new byte[count];

				while (count > 0)
				{
					var read = buffered.Read(result, result.Length - count, count);
					if (read <= 0) throw new EndOfStreamException();
					count -= read;
				}

				if (rewind) buffered.Seek(-result.Length, SeekOrigin.Current);

				return result;
			}

			/// <summary>
			/// Closing the BufferedStream also closes the stream passed to the constructor.
			/// </summary>
			void IDisposable.Dispose()
			{
				buffered.Close();
				buffered.Dispose();
			}
		}

		/// <summary>
		/// Walks EBML elements, each an ID and a size stored as variable-length integers and
		/// followed by its payload; values are big-endian.
		/// </summary>
		private class MatroskaParser : IDisposable
		{
			readonly Stream inner;
			readonly BufferedStream buffered;

			public MatroskaParser(Stream file, int? buffsize = null)
			{
				inner = file;
				buffered = new BufferedStream(file, buffsize ?? 8192);
			}

			/// <summary>
			/// 	<remarks>
			/// 		All Element ID Values are encoded with VINT_WIDTH set to 0. For example:
			///			- The one octet Element ID Value 0xA3 represents an Element ID of 0x23 after the VINT_MARKER (1xxx xxxx) is removed from the value.
			///			- The three octet Element ID Value 0x40B482 represents an Element ID of 0x00B482 after the VINT_MARKER (01xx xxxx) is removed from the value.
			/// 	</remarks>
			/// </summary>
			public byte[] GetBlock(params long[] path)
			{
				var level = 0;
				buffered.Seek(0, SeekOrigin.Begin);

				while (buffered.Position < buffered.Length)
				{
					// Same descent as RiffParser.GetBlock, but IDs and sizes have variable length
					// and no padding follows a skipped element.
					var elementId = ReadLong();
					var elementSize = ReadLong();

					if (elementSize < 0) return null;

					// Return block if requested, else descend
					if (elementId == path[level] && path.Length == level + 1) 
					{
						if (elementSize > buffered.Length - buffered.Position) return null;
						return ReadBytes((int)elementSize);
					}
					else if (elementId == path[level] && path.Length > level + 1) 
						level++;
					else buffered.Seek(elementSize, SeekOrigin.Current);
				}

				// Block not found in file
				return null;
			}

			/// <summary>
			/// The number n of leading zero bits in the first byte gives a total length of n+1; the
			/// zeros and the marker bit are stripped and n more bytes are appended big-endian. For
			/// example, 42 86 has one zero, and 0x42 stripped to 0x02 gives 0x0286, which is 646.
			/// </summary>
			private long ReadLong()
			{
				var input = (byte)buffered.ReadByte();
				var nlzcount = GetNumberOfLeadingZeros(input);
				var firstByte = StripLeadingBits(input, nlzcount + 1);
				var otherBytes = ReadBytes(nlzcount);
				var bytes = new byte[] { firstByte }.Concat(otherBytes).ToArray();

				long result = 0;

				for (var i = 0; i < bytes.Length; i++)
				{
					result = (result * 256) + bytes[i];
				}

				return result;
			}

			/// <summary>
			/// Decodes the whole payload as big-endian unsigned: 07 80 gives 1920. With variable
			/// set, the marker is stripped by writing into array[0], which changes the caller's
			/// array.
			/// </summary>
			public long ReadLong(byte[] array, bool variable = false)
			{
				if (variable)
				{
					var nlzCount = GetNumberOfLeadingZeros(array[0]);
					var firstByte = StripLeadingBits(array[0], nlzCount + 1);
					array[0] = firstByte;
				}

				long result = 0;

				for (var i = 0; i < array.Length; i++)
				{
					result = (result * 256) + array[i];
				}

				return result;
			}

			/// <summary>
			/// Payloads are big-endian, so on little-endian hosts the array is reversed in place
			/// first; a 4-byte payload reads as float, an 8-byte one as double, and any other
			/// length gives 0.
			/// </summary>
			public decimal ReadFloat(byte[] array)
			{
				if (BitConverter.IsLittleEndian)
					Array.Reverse(array);

				if (array.Length == 4)
					return (decimal)BitConverter.ToSingle(array, 0);

				if (array.Length == 8)
					return (decimal)BitConverter.ToDouble(array, 0);

				return 0;
			}

			/// <summary>
			/// Counts zero bits from the most significant end: 0x40 gives 1 and 0x00 gives 8.
			/// </summary>
			private int GetNumberOfLeadingZeros(byte value)
			{
				int numLeadingZeros = 0;

				for (byte mask = 0x80; mask > 0; mask = (byte)(mask >> 1))
				{
					if ((value & mask) == 0)
						numLeadingZeros++;
					else
						break;
				}

				return numLeadingZeros;
			}

			/// <summary>
			/// Keeps the low 8 - count bits: 0x42 with count 2 uses mask 0x3F and gives 0x02.
			/// </summary>
			private byte StripLeadingBits(byte value, int count)
			{
				return (byte)(value & ((1 << (8 - count)) - 1));
			}

			private byte[] ReadBytes(int count, bool rewind = false)
			{
				var result = new byte[count];

				while (count > 0)
				{
					var read = buffered.Read(result, result.Length - count, count);
					if (read <= 0) throw new EndOfStreamException();
					count -= read;
				}

				if (rewind) buffered.Seek(-result.Length, SeekOrigin.Current);

				return result;
			}

			void IDisposable.Dispose()
			{
				buffered.Close();
				buffered.Dispose();
			}
		}
	}

	/// <summary>
	/// Size comes from FileEnumerator; Width and Height are read from the headers; Runtime is the
	/// rounded result of the analyzers' division.
	/// </summary>
	public class MetaInfo
	{
		public long Size { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }
		public int Runtime { get; set; }
	}
}
