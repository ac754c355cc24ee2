using System;
using System.Collections;
using System.Xml;

namespace Cylarel.CodeSmith
{
	/// <summary>
	/// Class that represents a project.
	/// </summary>
	public sealed class Project
	{
		private static Project	_currentProject;

		private string				_productName;
		private string				_name;
		private string				_baseNamespace;
		private bool					_isLoaded;
		private readonly Hashtable	_items = new Hashtable();

		/// <summary>
		/// Prevents a default instance of the <see cref="Project"/> class from being created.
		/// </summary>
		private Project()
		{
		}

		#region Load method

		/// <summary>
		/// Loads the project from the file specified.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		public void Load( string filePath )
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;

			xmlDocument.Load( filePath );

			XmlNamespaceManager manager = new XmlNamespaceManager( xmlDocument.NameTable );
			manager.AddNamespace( Constants.NamespacePrefix, Constants.NamespaceUri );

			this._productName		= xmlDocument.SelectSingleNode( Constants.ProductNameXPath, manager ).Value;
			this._name				= xmlDocument.SelectSingleNode( Constants.ProjectNameXPath, manager ).Value;
			this._baseNamespace		= xmlDocument.SelectSingleNode( Constants.BaseNamespaceXPath, manager ).Value;

			XmlNodeList nodes = xmlDocument.SelectNodes( Constants.ItemsXPath, manager );

			this._items.Clear();

			foreach ( XmlNode node in nodes )
			{
				Item item = new Item( node, manager );

				this._items.Add( item.Name, item );
			}

			this._isLoaded = true;
		}

		#endregion

		#region GetItem method

		/// <summary>
		/// Gets the item for the item name.
		/// </summary>
		/// <param name="itemName">Name of the item.</param>
		/// <returns>The item matching the item name.</returns>
		public Item GetItem( string itemName )
		{
			return this.Items[itemName] as Item;
		}

		#endregion

		#region Current property

		/// <summary>
		/// Gets the current project object.
		/// </summary>
		/// <returns>The project object.</returns>
		public static Project Current
		{
			get
			{
				if ( _currentProject == null )
				{
					_currentProject = new Project();
				}

				return _currentProject;
			}
		}

		#endregion

		#region ProductName property

		/// <summary>
		/// Gets the product name.
		/// </summary>
		/// <value>The product name.</value>
		public string ProductName
		{
			get
			{
				if ( this.IsLoaded == false )
				{
					throw new Exception( Constants.ProjectNotLoadedMessage );
				}

				return this._productName;
			}
		}

		#endregion

		#region Name property

		/// <summary>
		/// Gets the project name.
		/// </summary>
		/// <value>The project name.</value>
		public string Name
		{
			get
			{
				if ( this.IsLoaded == false )
				{
					throw new Exception( Constants.ProjectNotLoadedMessage );
				}

				return this._name;
			}
		}

		#endregion

		#region BaseNamespace property

		/// <summary>
		/// Gets the base namespace.
		/// </summary>
		/// <value>The base namespace.</value>
		public string BaseNamespace
		{
			get
			{
				if ( this.IsLoaded == false )
				{
					throw new Exception( Constants.ProjectNotLoadedMessage );
				}

				return this._baseNamespace;
			}
		}

		#endregion

		#region Items property

		/// <summary>
		/// Gets the items.
		/// </summary>
		/// <value>The items.</value>
		public Hashtable Items
		{
			get
			{
				if ( this.IsLoaded == false )
				{
					throw new Exception( Constants.ProjectNotLoadedMessage );
				}

				return this._items;
			}
		}

		#endregion

		#region IsLoaded property

		/// <summary>
		/// Gets a value indicating whether this instance is loaded.
		/// </summary>
		/// <value><c>true</c> if this instance is loaded; otherwise, <c>false</c>.</value>
		public bool IsLoaded
		{
			get
			{
				return this._isLoaded;
			}
		}

		#endregion
	}
}
