/*
 * Concrete flag operations built on BareFlagsBase. BareFlagImport sets bit 0 and BareFlagNotImport
 * clears it. Each pair for flags 1 through 5 sets or clears that single bit.
 */
namespace Telvinia.TE.DataSource
{
	public class BareFlagImport : BareFlagsBase
	{
		public BareFlagImport() : base(0, false) { }
	}
	public class BareFlagNotImport : BareFlagsBase
	{
		public BareFlagNotImport() : base(0, true) { }
	}
	public class BareSetFlag1 : BareFlagsBase
	{
		public BareSetFlag1() : base(1, false) { }
	}
	public class BareClearFlag1 : BareFlagsBase
	{
		public BareClearFlag1() : base(1, true) { }
	}
	public class BareSetFlag2 : BareFlagsBase
	{
		public BareSetFlag2() : base(2, false) { }
	}
	public class BareClearFlag2 : BareFlagsBase
	{
		public BareClearFlag2() : base(2, true) { }
	}
	public class BareSetFlag3 : BareFlagsBase
	{
		public BareSetFlag3() : base(3, false) { }
	}
	public class BareClearFlag3 : BareFlagsBase
	{
		public BareClearFlag3() : base(3, true) { }
	}
	public class BareSetFlag4 : BareFlagsBase
	{
		public BareSetFlag4() : base(4, false) { }
	}
	public class BareClearFlag4 : BareFlagsBase
	{
		public BareClearFlag4() : base(4, true) { }
	}
	public class BareSetFlag5 : BareFlagsBase
	{
		public BareSetFlag5() : base(5, false) { }
	}
	public class BareClearFlag5 : BareFlagsBase
	{
		public BareClearFlag5() : base(5, true) { }
	}
	public class BareClearFlagAll : BareFlagsBase
	{
		/// <summary>
		/// Mask 0b11_1110 is 62, covering bits 1 to 5, and the single-argument constructor clears.
		/// So flags 35 (0b10_0011) become 1: bit 0 is kept.
		/// </summary>
		public BareClearFlagAll() : base(0b11_1110) { }
	}
}
