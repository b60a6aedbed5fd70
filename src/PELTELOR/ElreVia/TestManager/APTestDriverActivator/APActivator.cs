/*
 * Checks whether this assembly's plug-in GUID has a valid signature from an optional activator
 * component. APActivator is a lazily created singleton whose constructor loads an RSA public key.
 * CheckForActiveActivator reads the assembly's PlugInGuidAttribute and asks the activator from
 * SharedAPEnvironment to sign the GUID bytes. It then verifies that signature with SHA-256 and
 * PKCS#1 padding.
 */
using System;
using System.Linq;
using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core.ComponentModel;
using PELTELOR.ElreVia.TestManagerAP.APTestDriverActivator;
using System.Security.Cryptography;

namespace PELTELOR.ElreVia.TestManager.APTestDriverActivator
{
	public class APActivator
	{
		private const string PUB_XML = "<RSAKeyValue><Modulus>vfZpzn11DEjRM/TZhCkzekIjHJABS+EhefAIXMRLy5jU4n71oKWcSF9C8S6b9ASvF7afnkDfBg+N+mpOUGERCKR6wjiiO6r7Fz7MGFc1ZoVaCzJA7R0CsQQfihgYylgNzS+k7WOavCtzIsLtL15L5OBHnAf9Vm8hlrIoaZCO8iE=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
		
		public const string ACTIVATOR_UNAVAILABLE = "TestDriver is not enabled.";
		
		private static Lazy<APActivator> m_singleton = new Lazy<APActivator>(() => new APActivator());
		public static APActivator Singleton { get { return m_singleton.Value; } }


		private readonly RSA m_rsa = RSA.Create();

		private APActivator()
		{
			m_rsa.FromXmlString(PUB_XML);
		}


		/// <summary>
		/// Returns false if the attribute is absent or duplicated, is not a PlugInGuidAttribute, or
		/// holds Guid.Empty, or if no activator is registered.
		/// </summary>
		public bool CheckForActiveActivator()
		{
			object[] objs = GetType().Assembly.GetCustomAttributes(typeof(PlugInGuidAttribute), false);
			if (Enumerable.Any(objs) == false)
				return false;

			if (objs.Length != 1)
				return false;

			PlugInGuidAttribute attribute = objs.FirstOrDefault() as PlugInGuidAttribute;
			if (attribute == null)
				return false;

			Guid guid = attribute.Guid;
			if (guid == Guid.Empty)
				return false;

			if (SharedAPEnvironment.APTestDriverActivatorOrNull == null)
				return false;

			// The same byte array is sent for signing and then checked, so both steps see
			// identical input.
			var guidBytes = guid.ToByteArray();
			byte[] bySignature = SharedAPEnvironment.APTestDriverActivatorOrNull.GetSignature(guidBytes);
			// Only a signer holding the private key that matches the loaded public key can produce
			// a signature that passes this check.
			return m_rsa.VerifyData(guidBytes, bySignature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
		}
	}
}
