#!/usr/bin/env bash
# Starts the shop site: the SQL Server stand-in on 127.0.0.1:1433 (data in ~/shop-sql-data) unless something listens
# there, the shop database "shop" with a small catalogue when it is missing (create-shop.csx), then the site under the
# xsp4 stand-in (stubs/Xsp4) at http://127.0.0.1:${SHOP_PORT:-8090}/inshop/scripts/shop.aspx. Run from anywhere after
# `dotnet build Shop.sln`; Ctrl+C stops the site (the SQL Server stand-in keeps running).
set -e
export MONO_IOMAP=all
cd "$(dirname "$0")/.."
root="$PWD"
port="${SHOP_PORT:-8090}"
if ! (exec 3<>/dev/tcp/127.0.0.1/1433) 2>/dev/null; then
	mkdir -p ~/shop-sql-data
	setsid mono stubs/SqlServer/bin/Debug/SqlServerStandIn.exe 1433 ~/shop-sql-data >~/shop-sql-data/standin.log 2>&1 </dev/null &
	for _ in $(seq 1 50); do (exec 3<>/dev/tcp/127.0.0.1/1433) 2>/dev/null && break; sleep 0.2; done
fi
cd ShopSite/bin
SHOP_CONNECTION="$(sed -nE 's/.*Key="SqlConnectionString">([^<]*)<.*/\1/p' config/config.xml)" csharp -r:System.Data \
	-r:System.Configuration -r:Quaretix.InShop.DatabaseLayer.dll -r:Quaretix.InShop.Misc.Logging.dll \
	-r:Quaretix.InShop.BusinessLayer.BusinessConfig.dll -r:Quaretix.InShop.BusinessLayer.dll ../create-shop.csx 2>&1 | grep -v "warning CS0105"
cd ..
echo "shop: http://127.0.0.1:$port/inshop/scripts/shop.aspx"
MONO_PATH="$root/stubs/Xsp4/bin/Debug" exec mono "$root/stubs/Xsp4/bin/Debug/Xsp4StandIn.exe" --port "$port" --address 127.0.0.1 \
	--applications "/inshop:$PWD" --nonstop
