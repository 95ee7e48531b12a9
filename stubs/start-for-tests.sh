# Sourced by run-tests.sh (in the repository root, after the build): starts the SQL Server stand-in on a free
# port of 127.0.0.1 with an empty data folder, writes its pid to .test-data/sqlserver.pid, waits until it
# accepts connections and exports SHOP_TEST_CONNECTION (also as SHOP_TEST_SQL), the connection string of the
# tests (each test assembly takes its own Initial Catalog and builds it from Database/Shop/*.sql).
standin_exe=stubs/SqlServer/bin/Debug/SqlServerStandIn.exe
[ -f "$standin_exe" ] || dotnet build stubs/SqlServer/SqlServer.csproj -nologo -v:q -clp:ErrorsOnly >/dev/null
mkdir -p .test-data
rm -rf .test-data/sqlserver
mono "$standin_exe" 0 .test-data/sqlserver >.test-data/sqlserver.log 2>&1 &
echo $! >.test-data/sqlserver.pid
standin_port=""
for _ in $(seq 1 100); do
	standin_port="$(sed -nE 's/^listening on 127\.0\.0\.1,([0-9]+),.*/\1/p' .test-data/sqlserver.log)"
	[ -n "$standin_port" ] && break
	sleep 0.2
done
if [ -n "$standin_port" ]; then
	export SHOP_TEST_CONNECTION="Data Source=127.0.0.1,$standin_port;User ID=sa;Password=standin;Initial Catalog=shop"
	export SHOP_TEST_SQL="$SHOP_TEST_CONNECTION"
else
	echo "SQL Server stand-in did not start:"; cat .test-data/sqlserver.log
fi
unset standin_exe standin_port
