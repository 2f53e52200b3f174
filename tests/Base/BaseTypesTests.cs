using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using TalviTec.DorvaVik.Author;
using TalviTec.DorvaVik.Framework;
using Xunit;

namespace TalviTec.DorvaVik.Tests.Base
{
	public class BaseTypesTests
	{
		[Fact]
		public void ApplicationExceptionSurvivesBinaryFormatterAsMdException()
		{
			var stream = new MemoryStream();
			new BinaryFormatter().Serialize(stream, new MdApplicationException("変換に失敗しました"));
			stream.Position = 0;

			var read = (MdException)new BinaryFormatter().Deserialize(stream);

			Assert.IsType<MdApplicationException>(read);
			Assert.Equal("変換に失敗しました", read.Message);
		}

		private sealed class Rc2Cryptor : CryptUtilityBase
		{
			protected override byte[] GetIV() { return new byte[8]; }
			protected override byte[] GetKey() { return new byte[16]; }
			protected override SymmetricAlgorithm GetAlgorithm() { return new RC2CryptoServiceProvider(); }
			public new byte[] Encrypt(byte[] decrypted) { return base.Encrypt(decrypted); }
			public new byte[] Decrypt(byte[] encrypted) { return base.Decrypt(encrypted); }
		}

		[Fact]
		public void CryptUtilityDecryptsWhatItEncrypted()
		{
			byte[] plain = Encoding.UTF8.GetBytes("<lanes><lane id=\"1\"/></lanes>");
			var cryptor = new Rc2Cryptor();

			byte[] encrypted = cryptor.Encrypt(plain);

			Assert.NotEqual(plain, encrypted);
			Assert.Equal(plain, cryptor.Decrypt(encrypted));
		}
	}
}
