#!/usr/bin/env bash
# Builds the add-in, the host stand-in and the tests, then runs the tests under Mono in a virtual X display.
set -o pipefail
cd "$(dirname "$0")/.."
dotnet build stubs/host/MicapsHost.csproj -nologo -v q || exit 1
dotnet build tests/Diamond14.Tests.csproj -nologo -v q || exit 1
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
export LD_LIBRARY_PATH="$PWD/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
xvfb-run -a mono "$runner" bin/Diamond14.Tests.dll -parallel none -noappdomain | tee /tmp/diamond14-tests.log
status=$?
grep -E "^=== TEST EXECUTION SUMMARY|Total: " /tmp/diamond14-tests.log >/dev/null || exit 1
tail -n 1 /tmp/diamond14-tests.log | sed -E 's/.*Total: ([0-9]+), Errors: ([0-9]+), Failed: ([0-9]+), Skipped: ([0-9]+).*/\1 \2 \3 \4/' | { read total errors failed skipped; echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"; }
exit $status
