/*
 * Relays each article from a marketplace connector to subscribers as an ArticleMapperItem, then
 * raises a completion event.
 */
using System;
using System.Data.Common;
using Draderel.Common.Database;
using Draderel.Marketplace;
using RestSharp.Extensions;
using Draderel.Common;

namespace Draderel.Forms
{
    public class LoadMappingArticles
    {
        public event Action<DatabaseConnector, ArticleMapperItem, bool> OnArticleLoaded;
        public event Action OnArticleLoadFinished;

        public void StartLoading(MarketplaceConnector connector, DatabaseConnector unicorn)
        {
            connector.GetArtikel(artikel =>
            {
                // Each article gets its own new ArticleMapperItem, with the same database
                // connector passed along unchanged.
                OnArticleLoaded?.Invoke(unicorn, new ArticleMapperItem(artikel), false);
            }, false);
            
            // This fires as soon as GetArtikel returns.
            OnArticleLoadFinished?.Invoke();
        }
    }
}
