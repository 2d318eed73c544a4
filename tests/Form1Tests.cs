/*
 * These tests drive Form1 through its menu commands against a synthetic 2 MB image and check the
 * results on disk. Open points the form's private file dialog at the image. The commands are then
 * clicked in order: expand, then decompress, then compress. MakeImage lays out a table at Table of
 * 5-byte entries, each holding a 3-byte little-endian bank address and a decoded-length byte.
 * Block and Decoded build matching compressed and plain data for each entry, so expanded tables,
 * padding and unpacked .bin files can be compared byte for byte.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace gfX3.Tests
{
	public class Form1Tests
	{
		const int Table = 0x37732;

		[Fact]
		public void AddressMapsFollowTheirExamplesAndReturnZeroOutOfRange()
		{
			Form1 form = new Form1();
			// File offset 0x208123 is bank 0x208123 / 0x8000 = 0x41, and its in-bank offset 0x123
			// plus 0x8000 gives 0x418123; PCaddress reverses this.
			Assert.Equal(0x418123u, form.LOaddress(0x208123));
			Assert.Equal(0x200000u, form.PCaddress(0x408000));
			Assert.Equal(0xC0000u, form.PCaddress(0x188000));
			for (uint pc = 0x200000; pc < 0x3F8000; pc += 0x1234)
			{
				Assert.Equal(pc, form.PCaddress(form.LOaddress(pc)));
			}
			// LOaddress only accepts offsets 0x200000 to 0x3F7FFF; PCaddress rejects the lower
			// half of a bank and banks outside 0x18 to 0x7E.
			Assert.Equal(0u, form.LOaddress(0x1FFFFF));
			Assert.Equal(0u, form.LOaddress(0x3F8000));
			Assert.Equal(0u, form.PCaddress(0x407FFF));
			Assert.Equal(0u, form.PCaddress(0x178000));
			Assert.Equal(0u, form.PCaddress(0x7F8000));
			form.Dispose();
		}

		[Fact]
		public void ExpandMovesEachBlockIntoItsSlotInTheNewArea()
		{
			string dir = MakeImage();
			string image = Path.Combine(dir, "game.sfc");
			Form1 form = Open(image);
			// The second menu's first item expands the image; the assertions below show it grows
			// the file to 4 MB and moves the blocks.
			form.Menu.MenuItems[1].MenuItems[0].PerformClick();
			byte[] rom = File.ReadAllBytes(image);

			Assert.Equal(0x400000, rom.Length);
			// The first entry now points at bank 0x40, offset 0x8000, which is file offset
			// 0x200000.
			Assert.Equal(new byte[] { 0x00, 0x80, 0x40 }, Slice(rom, Table, 3));
			// Running offset in the new area: each block gets a slot twice its decoded length, so
			// block 0 takes 32 bytes and block 1 starts at 0x200020.
			uint low = 0;
			for (int k = 0; k < 218; k++)
			{
				Assert.Equal(form.LOaddress(0x200000 + low), Address(rom, k));
				byte[] block = Block(k);
				if (k < 217)
				{
					Assert.Equal(block, Slice(rom, (int)(0x200000 + low), block.Length));
					// The padding from the second byte after the block to the end of the slot must
					// be 0xFF.
					for (uint i = (uint)block.Length + 1; i < 2 * Length(k); i++)
					{
						Assert.Equal(0xFF, rom[0x200000 + low + i]);
					}
				}
				low += 2 * Length(k);
			}
			// Entries 218 to 220 must keep pointing at the same slots as 215 to 217.
			for (int k = 218; k < 221; k++)
			{
				Assert.Equal(Address(rom, k - 3), Address(rom, k));
			}
			form.Dispose();
			Directory.Delete(dir, true);
		}

		[Fact]
		public void DecompressWritesEachBlockToItsOwnFile()
		{
			string dir = MakeImage();
			string image = Path.Combine(dir, "game.sfc");
			Form1 form = Open(image);
			form.Menu.MenuItems[1].MenuItems[1].PerformClick();

			for (int k = 0; k < 221; k++)
			{
				Assert.Equal(Decoded(k < 218 ? k : k - 3), File.ReadAllBytes(Path.Combine(dir, "game." + k.ToString("000") + ".bin")));
			}
			form.Dispose();
			Directory.Delete(dir, true);
		}

		[Fact]
		public void CompressPacksAnEditedFileBackIntoTheExpandedImage()
		{
			string dir = MakeImage();
			string image = Path.Combine(dir, "game.sfc");
			Form1 form = Open(image);
			form.Menu.MenuItems[1].MenuItems[0].PerformClick();
			form.Menu.MenuItems[1].MenuItems[1].PerformClick();
			byte[] edited = { 1, 2, 3, 4, 1, 2, 3, 4, 9, 9, 9, 9, 9, 9, 9, 9 };
			File.WriteAllBytes(Path.Combine(dir, "game.004.bin"), edited);
			// A missing file must leave block 6 as it was; the second decompress below shows it
			// unchanged.
			File.Delete(Path.Combine(dir, "game.006.bin"));
			form.Menu.MenuItems[1].MenuItems[2].PerformClick();
			form.Menu.MenuItems[1].MenuItems[1].PerformClick();

			Assert.Equal(edited, File.ReadAllBytes(Path.Combine(dir, "game.004.bin")));
			Assert.Equal(Decoded(5), File.ReadAllBytes(Path.Combine(dir, "game.005.bin")));
			Assert.Equal(Decoded(6), File.ReadAllBytes(Path.Combine(dir, "game.006.bin")));
			form.Dispose();
			Directory.Delete(dir, true);
		}

		[Fact]
		public void CompressWritesWholeGroupsOfEightAsLiterals()
		{
			Form1 form = new Form1();
			byte[] input = new byte[20];
			for (int i = 0; i < 20; i++)
			{
				input[i] = (byte)(i % 5);
			}
			byte[] output = new byte[18];
			// 18 is the whole output buffer: two groups, each a zero flag byte and eight literals,
			// even though the input repeats every 5 bytes.
			Assert.Equal(18u, form.compress(input, output, 20));
			Assert.Equal(0, output[0]);
			Assert.Equal(Slice(input, 0, 8), Slice(output, 1, 8));
			Assert.Equal(0, output[9]);
			Assert.Equal(Slice(input, 8, 8), Slice(output, 10, 8));
			form.Dispose();
		}

		static Form1 Open(string image)
		{
			Form1 form = new Form1();
			// The field is non-public, so reflection sets the file name that the menu handlers
			// work on.
			OpenFileDialog dialog = (OpenFileDialog)typeof(Form1).GetField("openFileDialog1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
			dialog.FileName = image;
			return form;
		}

		// A 2 MB image whose table points, as bank addresses, at blocks laid one after another
		// from 0xD0000; entries 218 to 220 repeat 215 to 217.
		static string MakeImage()
		{
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			byte[] rom = new byte[0x200000];
			int offset = 0xD0000;
			for (int k = 0; k < 221; k++)
			{
				int block = k < 218 ? k : k - 3;
				if (k < 218)
				{
					byte[] data = Block(k);
					Array.Copy(data, 0, rom, offset, data.Length);
					// Offset 0xD0000 gives bank 0x1A and in-bank 0x8000, so the entry holds
					// 0x1A8000.
					int lo = (offset / 0x8000 << 16) + 0x8000 + (offset & 0x7FFF);
					rom[Table + k * 5] = (byte)lo;
					rom[Table + k * 5 + 1] = (byte)(lo >> 8);
					rom[Table + k * 5 + 2] = (byte)(lo >> 16);
					offset += data.Length;
				}
				else
				{
					// Duplicate entries copy only the 3 address bytes of entry k - 3; the length
					// byte is set below.
					Array.Copy(rom, Table + block * 5, rom, Table + k * 5, 3);
				}
				rom[Table + k * 5 + 3] = (byte)Length(block);
			}
			File.WriteAllBytes(Path.Combine(dir, "game.sfc"), rom);
			return dir;
		}

		/// <summary>
		/// The decoded size of block k: 16 for even k and 24 for odd k, stored in byte 3 of its
		/// entry.
		/// </summary>
		static uint Length(int k)
		{
			return (uint)(16 + 8 * (k % 2));
		}

		// Literals a to d, a copy of 4 from 4 back, e, a copy of 5 from 1 back, f, then a second
		// flag byte and literal g, with eight more literals after it for odd k, behind a third flag byte.
		static byte[] Block(int k)
		{
			byte a = (byte)k;
			MemoryStream s = new MemoryStream();
			s.Write(new byte[] { 0x0A, a, (byte)(a + 1), (byte)(a + 2), (byte)(a + 3), 0x10, 0x04, (byte)(a + 4), 0x14, 0x01, (byte)(a + 5), 0x00, (byte)(a + 6) }, 0, 13);
			for (int i = 0; i < Length(k) - 16; i++)
			{
				// The second flag covers g and the first seven extra literals, so the third flag
				// byte goes in before the eighth.
				if (i == 7)
				{
					s.WriteByte(0);
				}
				s.WriteByte((byte)(a + 7 + i));
			}
			return s.ToArray();
		}

		static byte[] Decoded(int k)
		{
			byte a = (byte)k;
			MemoryStream s = new MemoryStream();
			// The copy of 4 from 4 back repeats a to d, and the copy of 5 from 1 back turns e into
			// six bytes.
			s.Write(new byte[] { a, (byte)(a + 1), (byte)(a + 2), (byte)(a + 3), a, (byte)(a + 1), (byte)(a + 2), (byte)(a + 3) }, 0, 8);
			for (int i = 0; i < 6; i++)
			{
				s.WriteByte((byte)(a + 4));
			}
			s.WriteByte((byte)(a + 5));
			s.WriteByte((byte)(a + 6));
			for (int i = 0; i < Length(k) - 16; i++)
			{
				s.WriteByte((byte)(a + 7 + i));
			}
			return s.ToArray();
		}

		static uint Address(byte[] rom, int k)
		{
			return (uint)((rom[Table + k * 5 + 2] << 16) + (rom[Table + k * 5 + 1] << 8) + rom[Table + k * 5]);
		}

		static byte[] Slice(byte[] data, int start, int count)
		{
			byte[] part = new byte[count];
			Array.Copy(data, start, part, 0, count);
			return part;
		}
	}
}
