using Ice.Core.DataModel;
using Ice.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace Ice.Core.Components
{
	public class FavoritesWriter : IFavoritesWriter
	{
		/// <summary>
		/// Writes the favorites data.
		/// </summary>
		/// <param name="favoritesPath">The favorites path.</param>
		/// <param name="favoriteGroups">The model.</param>
		public void WriteFavoritesData(string favoritesPath, IEnumerable<FavoriteGroup> favoriteGroups)
		{
			Action ActionToRetry = () => {
				var directoryPath = Path.GetDirectoryName(favoritesPath);
				for (int ctr = 0; ctr < 30; ctr++)
				{
					if (Directory.Exists(directoryPath))
						break;
					Thread.Sleep(1000);
				}

				var xd = new XDocument(GetModelXml(favoriteGroups));
				if (!Directory.Exists(directoryPath))
				{
					this.Log().Info("Favorites path not found...creating: {0}", directoryPath);
					Directory.CreateDirectory(directoryPath); //if directory does not exist then create it
				}
				if (File.Exists(favoritesPath)) //if file exists then check if favorites have changed before updating
				{
					if (!string.IsNullOrEmpty(xd.Root.Value))
					{
						if (!XNode.DeepEquals(xd.Root, XDocument.Load(favoritesPath).Root))
						{
							var fi = new FileInfo(favoritesPath);
							if (fi.IsReadOnly)
							{
								this.Log().Debug("Favorites read only set to true. Attempting to change to false.");
								fi.IsReadOnly = false;
							}
							this.Log().Info("Favorites file has changed...updating: {0}", favoritesPath);
							File.Copy(favoritesPath, Path.GetDirectoryName(favoritesPath) + @"\" + Path.GetFileNameWithoutExtension(favoritesPath) + "_" + DateTime.Now.ToString("MMddyyhhmmss") + ".xml", true);
							xd.Save(favoritesPath);
						}
						else
						{
							this.Log().Info("Favorites file has NOT changed...not updating: {0}", favoritesPath);
						}
					}
				}
				else if (!string.IsNullOrEmpty(xd.Root.Value))
				{
					this.Log().Info("Favorites file does not exist...creating: {0}", favoritesPath);
					xd.Save(favoritesPath); //if file does not exist then create it
				}
			};

			try
			{
				ActionToRetry();
			}
			catch (Exception ex)
			{
				this.Log().Debug($"Trying to write the favorites file ({favoritesPath}), process will continue. Exception: {ex}");
			}
		}

		/// <summary>
		/// Gets the model XML.
		/// </summary>
		/// <param name="model">The model.</param>
		/// <returns></returns>
		private static XElement GetModelXml(IEnumerable<FavoriteGroup> model)
		{
			return new XElement("favorites", model.Select(GetGroupXml));
		}

		/// <summary>
		/// Gets the group XML.
		/// </summary>
		/// <param name="group">The group.</param>
		/// <returns></returns>
		private static XElement GetGroupXml(FavoriteGroup group)
		{
			return new XElement("group", new XAttribute("name", group.Name ?? ""), new XAttribute("expanded", group.IsExpanded), group.Favorites.Select(GetFavoriteXml));
		}

		/// <summary>
		/// Gets the favorite XML.
		/// </summary>
		/// <param name="favorite">The favorite.</param>
		/// <returns></returns>
		private static XElement GetFavoriteXml(Favorite favorite)
		{
			return new XElement("item", new XAttribute("id", favorite.Id), new XAttribute("app", favorite.ApplicationKey), new XAttribute("imageIndex", favorite.ImageIndex), new XAttribute("backgroundColor", favorite.ColorValue), favorite.Name);
		}
	}
}
