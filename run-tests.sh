#!/usr/bin/env bash
# Installs what is missing, builds Shop.sln, starts the stand-ins the tests need, runs every test
# assembly under Mono and ends with the line "N passed, N failed".
set -u
cd "$(dirname "$0")"
export MONO_IOMAP=all
export DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1

need=""
command -v mono >/dev/null 2>&1 || need="$need mono-complete"
command -v xvfb-run >/dev/null 2>&1 || need="$need xvfb"
command -v xdotool >/dev/null 2>&1 || need="$need xdotool"
command -v xsp4 >/dev/null 2>&1 || need="$need mono-xsp4"
ldconfig -p 2>/dev/null | grep -q "libsqlite3.so.0" || need="$need libsqlite3-0"
if [ -n "$need" ]; then
	echo "installing:$need"
	apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null || { echo "0 passed, 1 failed"; exit 1; }
fi

if ! dotnet build Shop.sln -nologo -v:q -clp:ErrorsOnly; then
	echo "build failed"
	echo "0 passed, 1 failed"
	exit 1
fi

runner="$(ls -d "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48*/xunit.console.exe 2>/dev/null | head -1)"
passed=0; failed=0
cleanup() { for f in .test-data/*.pid; do [ -e "$f" ] && kill "$(cat "$f")" 2>/dev/null; done; }
trap cleanup EXIT
mkdir -p .test-data
# one X server for the WinForms tests; Xvfb picks a free display itself (-displayfd), so runs side by side don't clash
rm -f .test-data/xvfb.display
Xvfb -displayfd 3 -screen 0 1280x1024x24 -nolisten tcp 3>.test-data/xvfb.display >/dev/null 2>&1 &
echo $! >.test-data/xvfb.pid
for _ in $(seq 1 50); do [ -s .test-data/xvfb.display ] && break; sleep 0.1; done
export DISPLAY=":$(cat .test-data/xvfb.display)"
[ -x stubs/start-for-tests.sh ] && . stubs/start-for-tests.sh

# each assembly gets at most 15 minutes, so that one which hangs fails instead of holding up the whole run
for proj in $(grep -oE '"tests[\\/][^"]+\.Tests\.csproj"' Shop.sln | tr -d '"' | tr '\\' /); do
	dll="$(dirname "$proj")/bin/Debug/$(basename "$proj" .csproj).dll"
	echo "== $dll"
	out="$(timeout -k 10 900 mono "$runner" "$dll" -noshadow -nologo -noappdomain 2>&1)"; rc=$?
	# a WinForms assembly that could not reach the X server (seen now and then on a busy machine), or whose Mono crashed
	# natively (libgdiplus freeing a font on the finalizer thread while fontconfig is busy: SIGABRT/SIGSEGV), runs once more
	if echo "$out" | grep -q "Could not open display" || [ $rc -eq 134 ] || [ $rc -eq 139 ]; then
		echo "   (could not open the display, or Mono crashed with exit code $rc: run again)"
		out="$(timeout -k 10 900 mono "$runner" "$dll" -noshadow -nologo -noappdomain 2>&1)"; rc=$?
	fi
	echo "$out" | grep -E '\[FAIL\]|Total:|Error|Exception' | head -40
	line="$(echo "$out" | grep -E '^\s*[^ ]+\s+Total: [0-9]+' | tail -1)"
	if [ -z "$line" ]; then
		echo "$out" | tail -20; failed=$((failed + 1)); continue
	fi
	total=$(echo "$line" | sed -E 's/.*Total: ([0-9]+).*/\1/')
	errs=$(echo "$line" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
	fails=$(echo "$line" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
	skips=$(echo "$line" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
	passed=$((passed + total - fails - skips))
	failed=$((failed + fails + errs))
	[ $rc -ne 0 ] && [ $((fails + errs)) -eq 0 ] && failed=$((failed + 1))
done
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ] && [ "$passed" -gt 0 ]
