/*
 * Runs the generator over a range of field sizes, extra-card counts and fixed seeds. A test passes
 * only if Generate finishes without throwing, since nothing is asserted. Each run writes
 * speelveld.ini and kaarten.ini into a folder under the working directory named from the
 * arguments, such as 010x010_+000. Several of these names match the set folders read by the solver
 * tests.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BelveTia.VelreRen.UnitTests.Generator
{
	[TestClass]
	public class IniFilesGeneratorTest
	{

		#region Generate

		[TestMethod]
		public void Generate_10x10Plus0Seed10_Generate()
		{
			// Arrange.
			IniFilesGenerator generator = new IniFilesGenerator();

			// Act.
			generator.Generate(10, 10, 0, seed: 10);

			// Assert.
			// n.a.
		}

		/// <summary>
		/// For 17x13 with plus 20, the counts must sum to 17*13 - 1 + 20 = 240, spread over at most
		/// 32 generated types.
		/// </summary>
		[TestMethod]
		public void Generate_17x13Plus20Seed17_Generate()
		{
			// Arrange.
			IniFilesGenerator generator = new IniFilesGenerator();

			// Act.
			generator.Generate(17, 13, 20, seed: 17);

			// Assert.
			// n.a.
		}

		[TestMethod]
		public void Generate_04x03Plus3Seed11_Generate()
		{
			// Arrange.
			IniFilesGenerator generator = new IniFilesGenerator();

			// Act.
			generator.Generate(4, 3, 3, seed: 11);

			// Assert.
			// n.a.
		}

		[TestMethod]
		public void Generate_05x03Plus2Seed118_Generate()
		{
			// Arrange.
			IniFilesGenerator generator = new IniFilesGenerator();

			// Act.
			generator.Generate(5, 3, 2, seed: 118);

			// Assert.
			// n.a.
		}

		[TestMethod]
		public void Generate_05x04Plus29Seed17_Generate()
		{
			// Arrange.
			IniFilesGenerator generator = new IniFilesGenerator();

			// Act.
			generator.Generate(5, 4, 29, seed: 17);

			// Assert.
			// n.a.
		}

		[TestMethod]
		public void Generate_05x04Plus3Seed17_Generate()
		{
			// Arrange.
			IniFilesGenerator generator = new IniFilesGenerator();

			// Act.
			generator.Generate(5, 4, 3, seed: 17);

			// Assert.
			// n.a.
		}

		[TestMethod]
		public void Generate_05x04Plus1Seed17_Generate()
		{
			// Arrange.
			IniFilesGenerator generator = new IniFilesGenerator();

			// Act.
			generator.Generate(5, 4, 1, seed: 17);

			// Assert.
			// n.a.
		}

		/// <summary>
		/// A negative plus writes folder 005x004_-001 and needs counts summing to only 18.
		/// </summary>
		[TestMethod]
		public void Generate_05x04Min1Seed17_Generate()
		{
			// Arrange.
			IniFilesGenerator generator = new IniFilesGenerator();

			// Act.
			generator.Generate(5, 4, -1, seed: 17);

			// Assert.
			// n.a.
		}

		[TestMethod]
		public void Generate_48x39Plus40Seed17_Generate()
		{
			// Arrange.
			IniFilesGenerator generator = new IniFilesGenerator();

			// Act.
			generator.Generate(48, 39, 40, seed: 17);

			// Assert.
			// n.a.
		}

		[TestMethod]
		public void Generate_61x43Plus172Seed17_Generate()
		{
			// Arrange.
			IniFilesGenerator generator = new IniFilesGenerator();

			// Act.
			generator.Generate(61, 43, 172, seed: 17);

			// Assert.
			// n.a.
		}

		/// <summary>
		/// The longer side 184 gives 349 types, and the target sum is 105*184 - 1 = 19,319.
		/// </summary>
		[TestMethod]
		public void Generate_105x184Plus0Seed17_Generate()
		{
			// Arrange.
			IniFilesGenerator generator = new IniFilesGenerator();

			// Act.
			generator.Generate(105, 184, 0, seed: 17);

			// Assert.
			// n.a.
		}

		/// <summary>
		/// Here 1719 types are generated and the counts must reach 709,616.
		/// </summary>
		[TestMethod]
		public void Generate_905x784Plus097Seed17_Generate()
		{
			// Arrange.
			IniFilesGenerator generator = new IniFilesGenerator();

			// Act.
			generator.Generate(905, 784, 97, seed: 17);

			// Assert.
			// n.a.
		}

		/// <summary>
		/// Largest case: 3619 types and a target sum of 3,398,616.
		/// </summary>
		[TestMethod]
		public void Generate_1905x1784Plus097Seed17_Generate()
		{
			// Arrange.
			IniFilesGenerator generator = new IniFilesGenerator();

			// Act.
			generator.Generate(1905, 1784, 97, seed: 17);

			// Assert.
			// n.a.
		}

		#endregion
	}
}
