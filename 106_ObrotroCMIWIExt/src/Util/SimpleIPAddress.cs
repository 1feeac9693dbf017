namespace Obrotro.CMI.WIExt.Util
{
	public class SimpleIPAddress
	{
		private string m_AddressString;
 
		/// <summary>
		/// Throws for any string that Validate rejects, so Bytes can rely on four parsable parts.
		/// </summary>
		public SimpleIPAddress(string ipaddress)
		{
			if (Validate(ipaddress))
			{
				m_AddressString = ipaddress;
			}
			else
			{
				throw new System.ArgumentException();
			} 
		}

		public byte[] Bytes
		{
			get
			{
				char[] dotDelimiters = {'.'};
				string[] strBytes = m_AddressString.Split(dotDelimiters);
				byte[] bytes = new byte[strBytes.Length];

				int i = 0;
				foreach (string value in strBytes)
				{
					try
					{
						// because its already validated the 'parse' should be fine, but to be extra safe wrap it in try
						bytes[i++] = byte.Parse(value);
					}
					catch
					{   /* wont happen due to validation */}
				}
				return bytes;
			}
		}
   
		public static bool Validate(string ipaddress)
		{
			bool valid = true;
			char[] dotDelimiters = {'.'};
			string[] chunks = ipaddress.Split(dotDelimiters);

			// Ipv4 addresses must have 4 parts
			if (chunks.Length == 4)
			{
				// Each part must be a byte
				foreach (string value in chunks)
				{
					try
					{
						byte.Parse(value);
					}
					catch
					{
						valid = false;
					}
				}
			}
			else
			{
				valid = false;
			}
			return valid;
		}
	}
}
