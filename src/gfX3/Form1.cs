/*
 * Edits a ROM image chosen through the File menu. A table of 221 five-byte records at file offset
 * 0x37732 (a little-endian 3-byte bank address, then a 2-byte length) locates blocks that the
 * Graphics menu can relocate, unpack to numbered .bin files, or pack back. Each Graphics action
 * reopens the file named by openFileDialog1, so Open must run first, and Open is what enables
 * those items. LOaddress and PCaddress convert between file offsets and bank addresses, where each
 * 32 KB file window is the upper half of a 64 KB bank. decompress reads flag-driven literal and
 * back-reference tokens, and compress emits the same format using literals only.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace gfX3
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// The Graphics handlers take the path from its FileName, so a later successful Open
		/// switches them all to the new file.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;
		/// <summary>
		/// menuItem8, menuItem9 and menuItem10 start disabled and are enabled by menuItem2_Click
		/// once a file has been chosen.
		/// </summary>
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.ProgressBar progressBar1;
		public System.Windows.Forms.StatusBarPanel statusBarPanel1;
		/// <summary>
		/// Receives the result message of the last Graphics action, while statusBarPanel1 shows the
		/// open path.
		/// </summary>
		private System.Windows.Forms.StatusBarPanel statusBarPanel2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Maps a file offset in [0x200000, 0x3F8000) to a bank address. The 32 KB window starting
		/// at 0x200000 + n*0x8000 gets 0x208000 + n*0x8000 added, which lands in bank 0x40 + n from
		/// offset 0x8000 upward. For example, 0x200000 becomes 0x408000 and 0x208123 becomes
		/// 0x418123. The windows do not overlap, so at most one branch matches. Offsets outside the
		/// range, including 0x3F8000 to 0x3FFFFF, return 0.
		/// </summary>
		public uint LOaddress(uint pcAddress)
		{
			uint outaddr = 0;

			if (pcAddress >= 0x200000 && pcAddress < 0x208000)
			{
				outaddr = pcAddress + 0x208000;
			}

			if (pcAddress >= 0x208000 && pcAddress < 0x210000)
			{
				outaddr = pcAddress + 0x210000;
			}

			if (pcAddress >= 0x210000 && pcAddress < 0x218000)
			{
				outaddr = pcAddress + 0x218000;
			}

			if (pcAddress >= 0x218000 && pcAddress < 0x220000)
			{
				outaddr = pcAddress + 0x220000;
			}

			if (pcAddress >= 0x220000 && pcAddress < 0x228000)
			{
				outaddr = pcAddress + 0x228000;
			}

			if (pcAddress >= 0x228000 && pcAddress < 0x230000)
			{
				outaddr = pcAddress + 0x230000;
			}

			if (pcAddress >= 0x230000 && pcAddress < 0x238000)
			{
				outaddr = pcAddress + 0x238000;
			}

			if (pcAddress >= 0x238000 && pcAddress < 0x240000)
			{
				outaddr = pcAddress + 0x240000;
			}

			if (pcAddress >= 0x240000 && pcAddress < 0x248000)
			{
				outaddr = pcAddress + 0x248000;
			}

			if (pcAddress >= 0x248000 && pcAddress < 0x250000)
			{
				outaddr = pcAddress + 0x250000;
			}

			if (pcAddress >= 0x250000 && pcAddress < 0x258000)
			{
				outaddr = pcAddress + 0x258000;
			}

			if (pcAddress >= 0x258000 && pcAddress < 0x260000)
			{
				outaddr = pcAddress + 0x260000;
			}

			if (pcAddress >= 0x260000 && pcAddress < 0x268000)
			{
				outaddr = pcAddress + 0x268000;
			}

			if (pcAddress >= 0x268000 && pcAddress < 0x270000)
			{
				outaddr = pcAddress + 0x270000;
			}

			if (pcAddress >= 0x270000 && pcAddress < 0x278000)
			{
				outaddr = pcAddress + 0x278000;
			}

			if (pcAddress >= 0x278000 && pcAddress < 0x280000)
			{
				outaddr = pcAddress + 0x280000;
			}

			if (pcAddress >= 0x280000 && pcAddress < 0x288000)
			{
				outaddr = pcAddress + 0x288000;
			}

			if (pcAddress >= 0x288000 && pcAddress < 0x290000)
			{
				outaddr = pcAddress + 0x290000;
			}

			if (pcAddress >= 0x290000 && pcAddress < 0x298000)
			{
				outaddr = pcAddress + 0x298000;
			}

			if (pcAddress >= 0x298000 && pcAddress < 0x2A0000)
			{
				outaddr = pcAddress + 0x2A0000;
			}

			if (pcAddress >= 0x2A0000 && pcAddress < 0x2A8000)
			{
				outaddr = pcAddress + 0x2A8000;
			}

			if (pcAddress >= 0x2A8000 && pcAddress < 0x2B0000)
			{
				outaddr = pcAddress + 0x2B0000;
			}

			if (pcAddress >= 0x2B0000 && pcAddress < 0x2B8000)
			{
				outaddr = pcAddress + 0x2B8000;
			}

			if (pcAddress >= 0x2B8000 && pcAddress < 0x2C0000)
			{
				outaddr = pcAddress + 0x2C0000;
			}

			if (pcAddress >= 0x2C0000 && pcAddress < 0x2C8000)
			{
				outaddr = pcAddress + 0x2C8000;
			}

			if (pcAddress >= 0x2C8000 && pcAddress < 0x2D0000)
			{
				outaddr = pcAddress + 0x2D0000;
			}

			if (pcAddress >= 0x2D0000 && pcAddress < 0x2D8000)
			{
				outaddr = pcAddress + 0x2D8000;
			}

			if (pcAddress >= 0x2D8000 && pcAddress < 0x2E0000)
			{
				outaddr = pcAddress + 0x2E0000;
			}

			if (pcAddress >= 0x2E0000 && pcAddress < 0x2E8000)
			{
				outaddr = pcAddress + 0x2E8000;
			}

			if (pcAddress >= 0x2E8000 && pcAddress < 0x2F0000)
			{
				outaddr = pcAddress + 0x2F0000;
			}

			if (pcAddress >= 0x2F0000 && pcAddress < 0x2F8000)
			{
				outaddr = pcAddress + 0x2F8000;
			}

			if (pcAddress >= 0x2F8000 && pcAddress < 0x300000)
			{
				outaddr = pcAddress + 0x300000;
			}

			if (pcAddress >= 0x300000 && pcAddress < 0x308000)
			{
				outaddr = pcAddress + 0x308000;
			}

			if (pcAddress >= 0x308000 && pcAddress < 0x310000)
			{
				outaddr = pcAddress + 0x310000;
			}

			if (pcAddress >= 0x310000 && pcAddress < 0x318000)
			{
				outaddr = pcAddress + 0x318000;
			}

			if (pcAddress >= 0x318000 && pcAddress < 0x320000)
			{
				outaddr = pcAddress + 0x320000;
			}

			if (pcAddress >= 0x320000 && pcAddress < 0x328000)
			{
				outaddr = pcAddress + 0x328000;
			}

			if (pcAddress >= 0x328000 && pcAddress < 0x330000)
			{
				outaddr = pcAddress + 0x330000;
			}

			if (pcAddress >= 0x330000 && pcAddress < 0x338000)
			{
				outaddr = pcAddress + 0x338000;
			}

			if (pcAddress >= 0x338000 && pcAddress < 0x340000)
			{
				outaddr = pcAddress + 0x340000;
			}

			if (pcAddress >= 0x340000 && pcAddress < 0x348000)
			{
				outaddr = pcAddress + 0x348000;
			}

			if (pcAddress >= 0x348000 && pcAddress < 0x350000)
			{
				outaddr = pcAddress + 0x350000;
			}

			if (pcAddress >= 0x350000 && pcAddress < 0x358000)
			{
				outaddr = pcAddress + 0x358000;
			}

			if (pcAddress >= 0x358000 && pcAddress < 0x360000)
			{
				outaddr = pcAddress + 0x360000;
			}

			if (pcAddress >= 0x360000 && pcAddress < 0x368000)
			{
				outaddr = pcAddress + 0x368000;
			}

			if (pcAddress >= 0x368000 && pcAddress < 0x370000)
			{
				outaddr = pcAddress + 0x370000;
			}

			if (pcAddress >= 0x370000 && pcAddress < 0x378000)
			{
				outaddr = pcAddress + 0x378000;
			}

			if (pcAddress >= 0x378000 && pcAddress < 0x380000)
			{
				outaddr = pcAddress + 0x380000;
			}

			if (pcAddress >= 0x380000 && pcAddress < 0x388000)
			{
				outaddr = pcAddress + 0x388000;
			}

			if (pcAddress >= 0x388000 && pcAddress < 0x390000)
			{
				outaddr = pcAddress + 0x390000;
			}

			if (pcAddress >= 0x390000 && pcAddress < 0x398000)
			{
				outaddr = pcAddress + 0x398000;
			}

			if (pcAddress >= 0x398000 && pcAddress < 0x3A0000)
			{
				outaddr = pcAddress + 0x3A0000;
			}

			if (pcAddress >= 0x3A0000 && pcAddress < 0x3A8000)
			{
				outaddr = pcAddress + 0x3A8000;
			}

			if (pcAddress >= 0x3A8000 && pcAddress < 0x3B0000)
			{
				outaddr = pcAddress + 0x3B0000;
			}

			if (pcAddress >= 0x3B0000 && pcAddress < 0x3B8000)
			{
				outaddr = pcAddress + 0x3B8000;
			}

			if (pcAddress >= 0x3B8000 && pcAddress < 0x3C0000)
			{
				outaddr = pcAddress + 0x3C0000;
			}

			if (pcAddress >= 0x3C0000 && pcAddress < 0x3C8000)
			{
				outaddr = pcAddress + 0x3C8000;
			}

			if (pcAddress >= 0x3C8000 && pcAddress < 0x3D0000)
			{
				outaddr = pcAddress + 0x3D0000;
			}

			if (pcAddress >= 0x3D0000 && pcAddress < 0x3D8000)
			{
				outaddr = pcAddress + 0x3D8000;
			}

			if (pcAddress >= 0x3D8000 && pcAddress < 0x3E0000)
			{
				outaddr = pcAddress + 0x3E0000;
			}

			if (pcAddress >= 0x3E0000 && pcAddress < 0x3E8000)
			{
				outaddr = pcAddress + 0x3E8000;
			}

			if (pcAddress >= 0x3E8000 && pcAddress < 0x3F0000)
			{
				outaddr = pcAddress + 0x3F0000;
			}

			if (pcAddress >= 0x3F0000 && pcAddress < 0x3F8000)
			{
				outaddr = pcAddress + 0x3F8000;
			}

			return outaddr;
		}

		/// <summary>
		/// Maps the other way. An address in the upper half (offset 0x8000 to 0xFFFF) of banks 0x18
		/// through 0x7E becomes bank*0x8000 + (offset - 0x8000). For example, 0x1A8000 minus
		/// 0xD8000 gives 0xD0000, and 0x408000 gives 0x200000, which undoes LOaddress. Lower-half
		/// offsets and all other banks return 0.
		/// </summary>
		public uint PCaddress(uint loAddress)
		{
			uint pcaddr = 0;

			// The test > 0x187FFF is the same as >= 0x188000. Each branch covers exactly one
			// bank's upper half, so at most one assignment happens.
			if (loAddress > 0x187FFF && loAddress < 0x190000)
			{
				pcaddr = loAddress - 0xC8000;
			}

			if (loAddress > 0x197FFF && loAddress < 0x1A0000)
			{
				pcaddr = loAddress - 0xD0000;
			}

			if (loAddress > 0x1A7FFF && loAddress < 0x1B0000)
			{
				pcaddr = loAddress - 0xD8000;
			}

			if (loAddress > 0x1B7FFF && loAddress < 0x1C0000)
			{
				pcaddr = loAddress - 0xE0000;
			}

			if (loAddress > 0x1C7FFF && loAddress < 0x1D0000)
			{
				pcaddr = loAddress - 0xE8000;
			}

			if (loAddress > 0x1D7FFF && loAddress < 0x1E0000)
			{
				pcaddr = loAddress - 0xF0000;
			}

			if (loAddress > 0x1E7FFF && loAddress < 0x1F0000)
			{
				pcaddr = loAddress - 0xF8000;
			}

			if (loAddress > 0x1F7FFF && loAddress < 0x200000)
			{
				pcaddr = loAddress - 0x100000;
			}

			if (loAddress > 0x207FFF && loAddress < 0x210000)
			{
				pcaddr = loAddress - 0x108000;
			}

			if (loAddress > 0x217FFF && loAddress < 0x220000)
			{
				pcaddr = loAddress - 0x110000;
			}

			if (loAddress > 0x227FFF && loAddress < 0x230000)
			{
				pcaddr = loAddress - 0x118000;
			}

			if (loAddress > 0x237FFF && loAddress < 0x240000)
			{
				pcaddr = loAddress - 0x120000;
			}

			if (loAddress > 0x247FFF && loAddress < 0x250000)
			{
				pcaddr = loAddress - 0x128000;
			}

			if (loAddress > 0x257FFF && loAddress < 0x260000)
			{
				pcaddr = loAddress - 0x130000;
			}

			if (loAddress > 0x267FFF && loAddress < 0x270000)
			{
				pcaddr = loAddress - 0x138000;
			}

			if (loAddress > 0x277FFF && loAddress < 0x280000)
			{
				pcaddr = loAddress - 0x140000;
			}

			if (loAddress > 0x287FFF && loAddress < 0x290000)
			{
				pcaddr = loAddress - 0x148000;
			}

			if (loAddress > 0x297FFF && loAddress < 0x2A0000)
			{
				pcaddr = loAddress - 0x150000;
			}

			if (loAddress > 0x2A7FFF && loAddress < 0x2B0000)
			{
				pcaddr = loAddress - 0x158000;
			}

			if (loAddress > 0x2B7FFF && loAddress < 0x2C0000)
			{
				pcaddr = loAddress - 0x160000;
			}

			if (loAddress > 0x2C7FFF && loAddress < 0x2D0000)
			{
				pcaddr = loAddress - 0x168000;
			}

			if (loAddress > 0x2D7FFF && loAddress < 0x2E0000)
			{
				pcaddr = loAddress - 0x170000;
			}

			if (loAddress > 0x2E7FFF && loAddress < 0x2F0000)
			{
				pcaddr = loAddress - 0x178000;
			}

			if (loAddress > 0x2F7FFF && loAddress < 0x300000)
			{
				pcaddr = loAddress - 0x180000;
			}

			if (loAddress > 0x307FFF && loAddress < 0x310000)
			{
				pcaddr = loAddress - 0x188000;
			}

			if (loAddress > 0x317FFF && loAddress < 0x320000)
			{
				pcaddr = loAddress - 0x190000;
			}

			if (loAddress > 0x327FFF && loAddress < 0x330000)
			{
				pcaddr = loAddress - 0x198000;
			}

			if (loAddress > 0x337FFF && loAddress < 0x340000)
			{
				pcaddr = loAddress - 0x1A0000;
			}

			if (loAddress > 0x347FFF && loAddress < 0x350000)
			{
				pcaddr = loAddress - 0x1A8000;
			}

			if (loAddress > 0x357FFF && loAddress < 0x360000)
			{
				pcaddr = loAddress - 0x1B0000;
			}

			if (loAddress > 0x367FFF && loAddress < 0x370000)
			{
				pcaddr = loAddress - 0x1B8000;
			}

			if (loAddress > 0x377FFF && loAddress < 0x380000)
			{
				pcaddr = loAddress - 0x1C0000;
			}

			if (loAddress > 0x387FFF && loAddress < 0x390000)
			{
				pcaddr = loAddress - 0x1C8000;
			}

			if (loAddress > 0x397FFF && loAddress < 0x3A0000)
			{
				pcaddr = loAddress - 0x1D0000;
			}

			if (loAddress > 0x3A7FFF && loAddress < 0x3B0000)
			{
				pcaddr = loAddress - 0x1D8000;
			}

			if (loAddress > 0x3B7FFF && loAddress < 0x3C0000)
			{
				pcaddr = loAddress - 0x1E0000;
			}

			if (loAddress > 0x3C7FFF && loAddress < 0x3D0000)
			{
				pcaddr = loAddress - 0x1E8000;
			}

			if (loAddress > 0x3D7FFF && loAddress < 0x3E0000)
			{
				pcaddr = loAddress - 0x1F0000;
			}

			if (loAddress > 0x3E7FFF && loAddress < 0x3F0000)
			{
				pcaddr = loAddress - 0x1F8000;
			}

			if (loAddress > 0x3F7FFF && loAddress < 0x400000)
			{
				pcaddr = loAddress - 0x200000;
			}

			if (loAddress > 0x407FFF && loAddress < 0x410000)
			{
				pcaddr = loAddress - 0x208000;
			}

			if (loAddress > 0x417FFF && loAddress < 0x420000)
			{
				pcaddr = loAddress - 0x210000;
			}

			if (loAddress > 0x427FFF && loAddress < 0x430000)
			{
				pcaddr = loAddress - 0x218000;
			}

			if (loAddress > 0x437FFF && loAddress < 0x440000)
			{
				pcaddr = loAddress - 0x220000;
			}

			if (loAddress > 0x447FFF && loAddress < 0x450000)
			{
				pcaddr = loAddress - 0x228000;
			}

			if (loAddress > 0x457FFF && loAddress < 0x460000)
			{
				pcaddr = loAddress - 0x230000;
			}

			if (loAddress > 0x467FFF && loAddress < 0x470000)
			{
				pcaddr = loAddress - 0x238000;
			}

			if (loAddress > 0x477FFF && loAddress < 0x480000)
			{
				pcaddr = loAddress - 0x240000;
			}

			if (loAddress > 0x487FFF && loAddress < 0x490000)
			{
				pcaddr = loAddress - 0x248000;
			}

			if (loAddress > 0x497FFF && loAddress < 0x4A0000)
			{
				pcaddr = loAddress - 0x250000;
			}

			if (loAddress > 0x4A7FFF && loAddress < 0x4B0000)
			{
				pcaddr = loAddress - 0x258000;
			}

			if (loAddress > 0x4B7FFF && loAddress < 0x4C0000)
			{
				pcaddr = loAddress - 0x260000;
			}

			if (loAddress > 0x4C7FFF && loAddress < 0x4D0000)
			{
				pcaddr = loAddress - 0x268000;
			}

			if (loAddress > 0x4D7FFF && loAddress < 0x4E0000)
			{
				pcaddr = loAddress - 0x270000;
			}

			if (loAddress > 0x4E7FFF && loAddress < 0x4F0000)
			{
				pcaddr = loAddress - 0x278000;
			}

			if (loAddress > 0x4F7FFF && loAddress < 0x500000)
			{
				pcaddr = loAddress - 0x280000;
			}

			if (loAddress > 0x507FFF && loAddress < 0x510000)
			{
				pcaddr = loAddress - 0x288000;
			}

			if (loAddress > 0x517FFF && loAddress < 0x520000)
			{
				pcaddr = loAddress - 0x290000;
			}

			if (loAddress > 0x527FFF && loAddress < 0x530000)
			{
				pcaddr = loAddress - 0x298000;
			}

			if (loAddress > 0x537FFF && loAddress < 0x540000)
			{
				pcaddr = loAddress - 0x2A0000;
			}

			if (loAddress > 0x547FFF && loAddress < 0x550000)
			{
				pcaddr = loAddress - 0x2A8000;
			}

			if (loAddress > 0x557FFF && loAddress < 0x560000)
			{
				pcaddr = loAddress - 0x2B0000;
			}

			if (loAddress > 0x567FFF && loAddress < 0x570000)
			{
				pcaddr = loAddress - 0x2B8000;
			}

			if (loAddress > 0x577FFF && loAddress < 0x580000)
			{
				pcaddr = loAddress - 0x2C0000;
			}

			if (loAddress > 0x587FFF && loAddress < 0x590000)
			{
				pcaddr = loAddress - 0x2C8000;
			}

			if (loAddress > 0x597FFF && loAddress < 0x5A0000)
			{
				pcaddr = loAddress - 0x2D0000;
			}

			if (loAddress > 0x5A7FFF && loAddress < 0x5B0000)
			{
				pcaddr = loAddress - 0x2D8000;
			}

			if (loAddress > 0x5B7FFF && loAddress < 0x5C0000)
			{
				pcaddr = loAddress - 0x2E0000;
			}

			if (loAddress > 0x5C7FFF && loAddress < 0x5D0000)
			{
				pcaddr = loAddress - 0x2E8000;
			}

			if (loAddress > 0x5D7FFF && loAddress < 0x5E0000)
			{
				pcaddr = loAddress - 0x2F0000;
			}

			if (loAddress > 0x5E7FFF && loAddress < 0x5F0000)
			{
				pcaddr = loAddress - 0x2F8000;
			}

			if (loAddress > 0x5F7FFF && loAddress < 0x600000)
			{
				pcaddr = loAddress - 0x300000;
			}

			if (loAddress > 0x607FFF && loAddress < 0x610000)
			{
				pcaddr = loAddress - 0x308000;
			}

			if (loAddress > 0x617FFF && loAddress < 0x620000)
			{
				pcaddr = loAddress - 0x310000;
			}

			if (loAddress > 0x627FFF && loAddress < 0x630000)
			{
				pcaddr = loAddress - 0x318000;
			}

			if (loAddress > 0x637FFF && loAddress < 0x640000)
			{
				pcaddr = loAddress - 0x320000;
			}

			if (loAddress > 0x647FFF && loAddress < 0x650000)
			{
				pcaddr = loAddress - 0x328000;
			}

			if (loAddress > 0x657FFF && loAddress < 0x660000)
			{
				pcaddr = loAddress - 0x330000;
			}

			if (loAddress > 0x667FFF && loAddress < 0x670000)
			{
				pcaddr = loAddress - 0x338000;
			}

			if (loAddress > 0x677FFF && loAddress < 0x680000)
			{
				pcaddr = loAddress - 0x340000;
			}

			if (loAddress > 0x687FFF && loAddress < 0x690000)
			{
				pcaddr = loAddress - 0x348000;
			}

			if (loAddress > 0x697FFF && loAddress < 0x6A0000)
			{
				pcaddr = loAddress - 0x350000;
			}

			if (loAddress > 0x6A7FFF && loAddress < 0x6B0000)
			{
				pcaddr = loAddress - 0x358000;
			}

			if (loAddress > 0x6B7FFF && loAddress < 0x6C0000)
			{
				pcaddr = loAddress - 0x360000;
			}

			if (loAddress > 0x6C7FFF && loAddress < 0x6D0000)
			{
				pcaddr = loAddress - 0x368000;
			}

			if (loAddress > 0x6D7FFF && loAddress < 0x6E0000)
			{
				pcaddr = loAddress - 0x370000;
			}

			if (loAddress > 0x6E7FFF && loAddress < 0x6F0000)
			{
				pcaddr = loAddress - 0x378000;
			}

			if (loAddress > 0x6F7FFF && loAddress < 0x700000)
			{
				pcaddr = loAddress - 0x380000;
			}

			if (loAddress > 0x707FFF && loAddress < 0x710000)
			{
				pcaddr = loAddress - 0x388000;
			}

			if (loAddress > 0x717FFF && loAddress < 0x720000)
			{
				pcaddr = loAddress - 0x390000;
			}

			if (loAddress > 0x727FFF && loAddress < 0x730000)
			{
				pcaddr = loAddress - 0x398000;
			}

			if (loAddress > 0x737FFF && loAddress < 0x740000)
			{
				pcaddr = loAddress - 0x3A0000;
			}

			if (loAddress > 0x747FFF && loAddress < 0x750000)
			{
				pcaddr = loAddress - 0x3A8000;
			}

			if (loAddress > 0x757FFF && loAddress < 0x760000)
			{
				pcaddr = loAddress - 0x3B0000;
			}

			if (loAddress > 0x767FFF && loAddress < 0x770000)
			{
				pcaddr = loAddress - 0x3B8000;
			}

			if (loAddress > 0x777FFF && loAddress < 0x780000)
			{
				pcaddr = loAddress - 0x3C0000;
			}

			if (loAddress > 0x787FFF && loAddress < 0x790000)
			{
				pcaddr = loAddress - 0x3C8000;
			}

			if (loAddress > 0x797FFF && loAddress < 0x7A0000)
			{
				pcaddr = loAddress - 0x3D0000;
			}

			if (loAddress > 0x7A7FFF && loAddress < 0x7B0000)
			{
				pcaddr = loAddress - 0x3D8000;
			}

			if (loAddress > 0x7B7FFF && loAddress < 0x7C0000)
			{
				pcaddr = loAddress - 0x3E0000;
			}

			if (loAddress > 0x7C7FFF && loAddress < 0x7D0000)
			{
				pcaddr = loAddress - 0x3E8000;
			}

			if (loAddress > 0x7D7FFF && loAddress < 0x7E0000)
			{
				pcaddr = loAddress - 0x3F0000;
			}

			if (loAddress > 0x7E7FFF && loAddress < 0x7F0000)
			{
				pcaddr = loAddress - 0x3F8000;
			}

			return pcaddr;
		}

		/// <summary>
		/// Decodes tokens into writeBuf from offset 0 until at least length output bytes exist. It
		/// then writes 255 into writeBuf[writePoint + 1] through writeBuf[writePoint + size] and
		/// returns the number of bytes decoded. readBuf[0] is read before any check, so readBuf
		/// must hold at least one byte even when length is 0.
		/// </summary>
		public long decompress(byte[] readBuf, byte[] writeBuf, int length, int size)
		{
			int readPoint = 0;
			int writePoint = 0;
			int copyPoint;
			int decoded = 0;
			uint count;
			// The first byte is a flag byte. Its bits, taken from bit 7 down to bit 0, mark each
			// of the next eight tokens as a copy (1) or a literal (0).
			byte dataflag = readBuf[0];
			byte copyByte;
			readPoint++;
			int no;
			uint bit;
			bit = 7;
			if (0 < length)
			{
				do
				{
					// A copy token is two bytes, cc and dd. count is the top six bits of cc (0 to
					// 63), and distance is the low two bits of cc times 256 plus dd (0 to 1023).
					// For example, cc = 0x15 and dd = 0x04 give count 5 and distance 0x104.
					if ((1 << (int)bit & dataflag) != 0)
					{
						copyByte = readBuf[readPoint];
						count = (uint)copyByte / 4;
						readPoint++;
						// decoded counts output bytes, so a copy can carry it past length. The loop
						// stops after the first token that reaches or passes it.
						decoded += (int)count;
						uint distance = readBuf[readPoint] + ((copyByte & 3u) * 0x100u);
						readPoint++;
						// A count of 0 still consumes both token bytes but writes nothing and
						// leaves decoded unchanged.
						if (count > 0)
						{
							copyPoint = writePoint - (int)distance;
							// Bytes are copied one at a time, so when distance is smaller than
							// count the source runs into bytes this same copy has just written.
							// Distance 1 with count 4 repeats the previous byte four times.
							do
							{
								writeBuf[writePoint] = writeBuf[copyPoint];
								writePoint++;
								copyPoint++;
								count--;
							} while (count > 0);
						}
					}
					else
					{
						// A literal token is one byte, copied straight through and counted as one
						// decoded byte.
						writeBuf[writePoint] = readBuf[readPoint];
						readPoint++;
						writePoint++;
						decoded++;
					}

					// After the token for bit 0, the next input byte becomes the new flag byte,
					// and bit goes to 8 and then to 7 through the decrement. This fetch also
					// happens when the final token used bit 0, so one byte past the last token is
					// read.
					if (bit == 0)
					{
						dataflag = readBuf[readPoint];
						readPoint++;
						bit = 8;
					}
					bit--;
				} while (decoded < length);
			}

			// no runs from 1 to size, so the filler covers writePoint + 1 through writePoint +
			// size. With size 0, as menuItem9_Click passes, nothing is written.
			no = 1;

			if (1 < size + 1)
			{
				do
				{
					writeBuf[no + writePoint] = 255;
					no++;
				} while (no < size + 1);
			}

			// The result can exceed length when the last copy ran past it.
			return writePoint;
		}

		/// <summary>
		/// Produces input for decompress. For each whole group of 8 input bytes it writes a 0 flag
		/// byte followed by those 8 bytes, so the output is 9 * (inputLength / 8) bytes and that
		/// count is returned. The trailing inputLength % 8 bytes are not written: with inputLength
		/// 20 the result is 18 bytes covering input bytes 0 to 15.
		/// </summary>
		public uint compress(byte[] readBuf, byte[] writeBuf, uint inputLength)
		{
			uint groupCount = inputLength >> 3;
			uint readCharPos = 0;
			uint writePos = 0;
			uint groupsLeft;
			ushort matchLength;
			int i, j;
			int offsetLoc;
			uint repetition;

			// Repetition analysis
			if (0 < inputLength)
			{
				do
				{
					repetition = 0;
					offsetLoc = 0;
					if (0 < readCharPos)
					{
						// Scan for matches
						do
						{
							matchLength = 0;
							// The limits 1023 and 63 used in this scan equal the largest distance
							// and count that a copy token in decompress can carry.
							if (readCharPos - offsetLoc > 1023)
							{
								offsetLoc = (int)readCharPos - 1023;
							}
							if (readBuf[offsetLoc] == readBuf[readCharPos])
							{
								i = (int)readCharPos;
								j = (int)(offsetLoc - readCharPos);

								// Try to extend the length
								while (matchLength < 63 && i + 1 < inputLength)
								{
									matchLength++;
									i++;
									if (readBuf[j + i] != readBuf[i])
									{
										break;
									}
								}
							}

							if (matchLength > repetition && matchLength >= 3)
							{
								repetition = matchLength;
							}

							offsetLoc++;
						} while (offsetLoc < readCharPos);
					}
					readCharPos++;
				} while (readCharPos < inputLength);
			}

			// Each group reads readCharPos - 2 through readCharPos + 5, so starting at 2 and
			// stepping by 8 covers input bytes 8g through 8g + 7 for group g.
			readCharPos = 2;
			writePos = 0;

			if (0 < groupCount)
			{
				groupsLeft = groupCount;
				do
				{
					// A zero flag makes decompress treat all eight following bytes as literals,
					// after which it reads the next group's flag byte.
					writeBuf[writePos] = 0;
					writePos++;
					writeBuf[writePos] = readBuf[readCharPos - 2];
					writePos++;
					writeBuf[writePos] = readBuf[readCharPos - 1];
					writePos++;
					writeBuf[writePos] = readBuf[readCharPos];
					writePos++;
					writeBuf[writePos] = readBuf[readCharPos + 1];
					writePos++;
					writeBuf[writePos] = readBuf[readCharPos + 2];
					writePos++;
					writeBuf[writePos] = readBuf[readCharPos + 3];
					writePos++;
					writeBuf[writePos] = readBuf[readCharPos + 4];
					writePos++;
					writeBuf[writePos] = readBuf[readCharPos + 5];
					writePos++;
					readCharPos += 8;

					groupsLeft--;
				} while (groupsLeft > 0);
			}
			return writePos;
		} // end compress

		/// <summary>
		/// Moves blocks into one packed run at cBuf offset 0 and rewrites their table addresses.
		/// pBuf holds 221 five-byte entries. cBuf arrives with the file bytes from 0xD0000 in its
		/// first 0x90000 bytes and leaves with the data to be written at file offset 0x200000.
		/// Entries 0 to 217 each get a slot of twice their stored length, starting where the
		/// previous slot's advance ended. Entries 218 to 220 receive copies of the new addresses of
		/// entries 215 to 217.
		/// </summary>
		public void Expand_Graphics(byte[] pBuf, byte[] cBuf)
		{
			uint Length;
			uint pcAddress, z, i, entryOffset, address, span, slotOffset, j;
			byte[] oldGraphics = new byte[0x1FFFF0];
			// tBuf is reused for every block. It must hold span + Length + 2 bytes for the largest
			// block, because the filler reaches index span + 1 + Length.
			byte[] tBuf = new byte[0xFFFFF];
			// gfxOff keeps the original table, because the loops overwrite pBuf address fields
			// while later steps still need the old start addresses of following entries.
			byte[] gfxOff = new byte[221 * 5];

			int k;
			j = 0;
			slotOffset = 0;
			k = 0;

			do
			{
				gfxOff[k] = pBuf[k];
				k++;
			} while (k < 221 * 5);

			k = 0;

			// cBuf is both source and destination. oldGraphics keeps its first 0x90000 bytes
			// because the copy loops below overwrite cBuf from offset 0 while later blocks still
			// have to be read.
			do
			{
				oldGraphics[k] = cBuf[k];
				k++;
			} while (k < 9 * 0x10000);

			uint progressValue = 0;
			progressBar1.Value = 0;
			// There is one step per block of the first loop. Value is set before progressValue
			// increments, so it ends at 214.
			progressBar1.Maximum = 215;
			progressBar1.Visible = true;

			// k steps by 5 from 6 to 1076, so entry e = (k - 6) / 5 runs from 0 to 214. Bytes k-6
			// to k-4 are entry e's address, k-3 and k-2 its length, and k-1 to k+1 the next
			// entry's address.
			k = 6;
			do
			{
				progressBar1.Value = (int)progressValue;

				pcAddress = PCaddress((uint)((gfxOff[k - 4] << 16) + (gfxOff[k - 5] << 8) + gfxOff[k - 6]));

				// span is the distance from this block's start to the next entry's start in the
				// old layout. For example, 0x1A8000 and 0x1A9000 map to 0xD0000 and 0xD1000, which
				// gives a span of 0x1000.
				span = PCaddress((uint)((gfxOff[k + 1] << 16) + (gfxOff[k] << 8) + gfxOff[k - 1])) - pcAddress;
				i = 0;
				do
				{
					// oldGraphics index 0 stands for file offset 0xD0000, so this copies span + 1
					// bytes of the old block.
					tBuf[i] = oldGraphics[pcAddress - 0xD0000 + i];
					i++;
				} while (i <= span);

				// The stored length is little-endian, and doubling it gives the slot size. A
				// stored 0x0900 gives Length 0x1200.
				Length = (uint)((pBuf[k - 2] << 8) + pBuf[k - 3]);
				Length = Length << 1;

				z = 0;
				do
				{
					// Filler goes after the span + 1 data bytes. It only reaches cBuf when Length
					// exceeds span, and a block longer than its slot is cut at Length + 1 bytes.
					tBuf[span + 1 + z] = 255;
					z++;
				} while (z <= Length);

				j = 0;
				do
				{
					// This copies Length + 1 bytes, but slotOffset advances by only Length. The
					// next block's first byte therefore overwrites the last byte copied here.
					cBuf[slotOffset + j] = tBuf[j];
					j++;
				} while (j <= Length);

				// cBuf offset 0 is file offset 0x200000. For slotOffset = 0 this gives 0x408000,
				// stored as 00 80 40.
				address = LOaddress(slotOffset + 0x200000);
				pBuf[k - 6] = (byte)address;
				pBuf[k - 5] = (byte)(address >> 8);
				pBuf[k - 4] = (byte)(address >> 0x10);
				// The next slot begins Length bytes further on. slotOffset + 0x200000 must stay
				// below 0x3F8000 for LOaddress to return a nonzero address.
				slotOffset = Length + slotOffset;
				progressValue++;
				k += 5;
			} while (k < 215 * 5 + 6);

			progressBar1.Visible = false;

			// Handles entries 215, 216 and 217. Here k is the entry index itself and entryOffset =
			// k * 5, so this entry's fields sit at entryOffset + 0 to 4 and the next entry's
			// address at + 5 to 7.
			k = 215;
			do
			{
				// For k = 0xD9 (entry 217), entryOffset is still 217 * 5 = 0x43D, but span is the
				// fixed 0x4929 instead of being derived from the next entry.
				if (k != 0xD9)
				{
					entryOffset = (uint)(k * 5);
					address = PCaddress((uint)((gfxOff[entryOffset + 2] << 16) + (gfxOff[entryOffset + 1] << 8) + gfxOff[entryOffset]));
					span = PCaddress((uint)((gfxOff[entryOffset + 7] << 16) + (gfxOff[entryOffset + 6] << 8) + gfxOff[entryOffset + 5])) - address;
				}
				else
				{
					entryOffset = 0x43D;
					address = PCaddress((uint)((gfxOff[entryOffset + 2] << 16) + (gfxOff[entryOffset + 1] << 8) + gfxOff[entryOffset]));
					span = 0x4929;
				}

				i = 0;
				do
				{
					// These steps are the same copy, filler and slot placement as in the first
					// loop, applied to the entry at entryOffset.
					tBuf[i] = oldGraphics[address - 0xD0000 + i];
					i++;
				} while (i <= span);

				Length = (uint)((pBuf[entryOffset + 4] << 8) + pBuf[entryOffset + 3]);
				Length = Length << 1;

				z = 0;
				do
				{
					tBuf[span + 1 + z] = 255;
					z++;
				} while (z <= Length);

				j = 0;
				do
				{
					cBuf[slotOffset + j] = tBuf[j];
					j++;
				} while (j <= Length);

				address = LOaddress(slotOffset + 0x200000);

				pBuf[entryOffset] = (byte)address;
				pBuf[entryOffset + 1] = (byte)(address >> 8);
				pBuf[entryOffset + 2] = (byte)(address >> 0x10);
				// entryOffset + 0xF is (k + 3) * 5, so these three bytes are the address field of
				// entry k + 3.
				pBuf[entryOffset + 0xF] = (byte)address;
				pBuf[entryOffset + 0x10] = (byte)(address >> 8);
				pBuf[entryOffset + 0x11] = (byte)(address >> 0x10);
				// slotOffset carries on from the first loop, so these three blocks follow entry
				// 214's slot.
				slotOffset = Length + slotOffset;
				k++;
			} while (k < 0xDA);
		} // end Expand_Graphics

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel2 = new System.Windows.Forms.StatusBarPanel();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).BeginInit();
			this.SuspendLayout();
			//
			// openFileDialog1
			//
			this.openFileDialog1.Filter = "ROM images (*.smc;*.sfc)|*.smc;*.sfc|All files (*.*)|*.*";
			//
			// mainMenu1
			//
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem1,
																					  this.menuItem7});
			//
			// menuItem1
			//
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem2,
																					  this.menuItem5,
																					  this.menuItem6});
			this.menuItem1.Text = "&File";
			//
			// menuItem2
			//
			this.menuItem2.Index = 0;
			this.menuItem2.Text = "&Open...";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			//
			// menuItem5
			//
			this.menuItem5.Index = 1;
			this.menuItem5.Text = "-";
			//
			// menuItem6
			//
			this.menuItem6.Index = 2;
			this.menuItem6.Text = "E&xit";
			this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
			//
			// menuItem7
			//
			this.menuItem7.Index = 1;
			this.menuItem7.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem8,
																					  this.menuItem9,
																					  this.menuItem10});
			this.menuItem7.Text = "&Graphics";
			//
			// menuItem8
			//
			this.menuItem8.Enabled = false;
			this.menuItem8.Index = 0;
			this.menuItem8.Text = "&Expand";
			this.menuItem8.Click += new System.EventHandler(this.menuItem8_Click);
			//
			// menuItem9
			//
			this.menuItem9.Enabled = false;
			this.menuItem9.Index = 1;
			this.menuItem9.Text = "&Decompress";
			this.menuItem9.Click += new System.EventHandler(this.menuItem9_Click);
			//
			// menuItem10
			//
			this.menuItem10.Enabled = false;
			this.menuItem10.Index = 2;
			this.menuItem10.Text = "&Compress";
			this.menuItem10.Click += new System.EventHandler(this.menuItem10_Click);
			//
			// statusBar1
			//
			this.statusBar1.Location = new System.Drawing.Point(0, 59);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						  this.statusBarPanel1,
																						  this.statusBarPanel2});
			this.statusBar1.ShowPanels = true;
			this.statusBar1.Size = new System.Drawing.Size(392, 22);
			this.statusBar1.TabIndex = 0;
			//
			// statusBarPanel1
			//
			this.statusBarPanel1.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.statusBarPanel1.Text = "No ROM open";
			this.statusBarPanel1.Width = 276;
			//
			// statusBarPanel2
			//
			this.statusBarPanel2.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.statusBarPanel2.Width = 100;
			//
			// progressBar1
			//
			this.progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.progressBar1.Location = new System.Drawing.Point(0, 43);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(392, 16);
			this.progressBar1.TabIndex = 1;
			this.progressBar1.Visible = false;
			//
			// Form1
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(392, 81);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.statusBar1);
			this.Menu = this.mainMenu1;
			this.Name = "Form1";
			this.Text = "gfX3";
			this.Load += new System.EventHandler(this.Form1_Load);
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void Form1_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Enables the Graphics items only when a file is chosen. Cancelling leaves the previous
		/// path and item states unchanged.
		/// </summary>
		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				statusBarPanel1.Text = openFileDialog1.FileName;
				menuItem8.Enabled = true;
				menuItem9.Enabled = true;
				menuItem10.Enabled = true;
			}
		}

		private void menuItem6_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Opens the file for reading and writing, reads the table and the 0x90000 bytes at
		/// 0xD0000, and expands them in memory. It then writes the table back in place and writes
		/// all 0x200000 bytes of cBuf at 0x200000. The file therefore reaches at least 0x400000
		/// bytes, and any cBuf bytes past the last slot are written as 0.
		/// </summary>
		private void menuItem8_Click(object sender, System.EventArgs e)
		{
			byte[] pBuf = new byte[221 * 5];
			byte[] cBuf = new byte[0x200000];
			FileStream fs = new FileStream(openFileDialog1.FileName, FileMode.Open, FileAccess.ReadWrite);

			// The pointer table sits at 0x37732 and the graphics at 0xD0000 in an unheadered image.
			fs.Seek(0x37732, SeekOrigin.Begin);
			fs.Read(pBuf, 0, 221 * 5);
			fs.Seek(0xD0000, SeekOrigin.Begin);
			fs.Read(cBuf, 0, 9 * 0x10000);

			Expand_Graphics(pBuf, cBuf);

			fs.Seek(0x37732, SeekOrigin.Begin);
			fs.Write(pBuf, 0, 221 * 5);
			fs.Seek(0x200000, SeekOrigin.Begin);
			fs.Write(cBuf, 0, 0x200000);
			fs.Close();
			statusBarPanel2.Text = "Graphics expanded";
		}

		/// <summary>
		/// Unpacks each of the 221 entries into its own file beside the image, so for game.smc
		/// entry 5 goes to game.005.bin. Exactly length bytes are saved even when the last copy ran
		/// past that length.
		/// </summary>
		private void menuItem9_Click(object sender, System.EventArgs e)
		{
			byte[] pBuf = new byte[221 * 5];
			FileStream fs = new FileStream(openFileDialog1.FileName, FileMode.Open, FileAccess.Read);
			fs.Seek(0x37732, SeekOrigin.Begin);
			fs.Read(pBuf, 0, 221 * 5);

			int k = 0;
			do
			{
				// An address outside every bank's upper half makes PCaddress return 0, so that
				// entry would be read from the start of the file.
				uint pcAddress = PCaddress((uint)((pBuf[k * 5 + 2] << 16) + (pBuf[k * 5 + 1] << 8) + pBuf[k * 5]));
				// For length 100 the read buffer below is 100 / 8 * 9 + 10 = 118 bytes. A
				// literal-only stream of that length needs 100 literals plus 13 flag bytes, which
				// is 113.
				int length = (pBuf[k * 5 + 4] << 8) + pBuf[k * 5 + 3];

				// A literal-only block takes 9/8 of its length, and one flag byte is read past the
				// last token. A copy may run up to 62 bytes past length.
				byte[] readBuf = new byte[length / 8 * 9 + 10];
				byte[] writeBuf = new byte[length + 64];
				fs.Seek(pcAddress, SeekOrigin.Begin);
				fs.Read(readBuf, 0, readBuf.Length);
				// With size 0 no filler is written. With length 0 only the flag byte is read and
				// an empty .bin results.
				decompress(readBuf, writeBuf, length, 0);

				FileStream bin = new FileStream(Path.ChangeExtension(openFileDialog1.FileName, k.ToString("000") + ".bin"), FileMode.Create);
				bin.Write(writeBuf, 0, length);
				bin.Close();
				k++;
			} while (k < 221);

			fs.Close();
			// k is 221 here, since the loop writes every entry.
			statusBarPanel2.Text = k + " blocks written";
		}

		/// <summary>
		/// Packs every NNN.bin found beside the image and writes it at the address its table entry
		/// already holds. The table is only read, so its addresses and length fields stay as they
		/// were. Missing files are skipped and not counted.
		/// </summary>
		private void menuItem10_Click(object sender, System.EventArgs e)
		{
			byte[] pBuf = new byte[221 * 5];
			FileStream fs = new FileStream(openFileDialog1.FileName, FileMode.Open, FileAccess.ReadWrite);
			fs.Seek(0x37732, SeekOrigin.Begin);
			fs.Read(pBuf, 0, 221 * 5);

			int packed = 0;
			int k = 0;
			do
			{
				string name = Path.ChangeExtension(openFileDialog1.FileName, k.ToString("000") + ".bin");
				if (File.Exists(name))
				{
					byte[] readBuf = File.ReadAllBytes(name);
					// The buffer is sized exactly for compress's 9 bytes per whole 8-byte group. A
					// file shorter than 8 bytes gives an empty buffer, and nothing is written for
					// it.
					byte[] writeBuf = new byte[9 * (readBuf.Length / 8)];
					uint count = compress(readBuf, writeBuf, (uint)readBuf.Length);

					fs.Seek(PCaddress((uint)((pBuf[k * 5 + 2] << 16) + (pBuf[k * 5 + 1] << 8) + pBuf[k * 5])), SeekOrigin.Begin);
					fs.Write(writeBuf, 0, (int)count);
					packed++;
				}
				k++;
			} while (k < 221);

			fs.Close();
			statusBarPanel2.Text = packed + " blocks packed";
		}
	}
}
