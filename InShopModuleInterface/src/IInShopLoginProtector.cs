/*
 * Contract for a login guard that is set up with a shop manager and a path. It answers whether a
 * login may proceed by IP, by IP and user name, or by account, and records failed and successful
 * attempts.
 */
using System;
using Quaretix.InShop.Collections;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules
{
	public interface IInShopLoginProtector
	{
		void Initialize(IBaseShopManager shopManager, String path);

		bool CanLogin(String IPAddress);
		bool CanLogin(String IPAddress, String UserName);
		bool CanLogin(Account account);

		void WriteFailedLogin(String Username, String Password, String IPAddress);
		void WriteFailedLogin(String Username, String Password);
		void WriteSuccessLogin(Account account, String IPAddress);
		void WriteSuccessLogin(Account account);

		Boolean IsEnabled
		{
			get;
			set;
		}
	}
}
