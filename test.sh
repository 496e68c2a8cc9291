#!/usr/bin/env bash
# Builds the whole solution and runs the tests under Mono and Xvfb. Installs what is missing
# (mono-devel, xvfb, python3-aiosmtpd) and starts the stand-ins of stubs/ first.
set -euo pipefail
cd "$(dirname "$0")"
missing=()
command -v mono >/dev/null || missing+=(mono-devel)
command -v xvfb-run >/dev/null || missing+=(xvfb xauth)
/usr/bin/python3 -c "import aiosmtpd" 2>/dev/null || missing+=(python3-aiosmtpd)
if [ ${#missing[@]} -gt 0 ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${missing[@]}" >/dev/null
fi
bash stubs/setup.sh
dotnet build Draridex.sln -nologo -v q
set +e
xvfb-run -a dotnet test tests/Draridex.Tests/Draridex.Tests.csproj --no-build -nologo 2>&1 | tee test-output.log
status=${PIPESTATUS[0]}
set -e
summary=$(grep -Eo 'Failed: +[0-9]+, Passed: +[0-9]+' test-output.log | tail -1 || true)
rm -f test-output.log
if [ -n "$summary" ]; then
  failed=$(echo "$summary" | sed -E 's/Failed: +([0-9]+).*/\1/')
  passed=$(echo "$summary" | sed -E 's/.*Passed: +([0-9]+)/\1/')
  echo "$passed passed, $failed failed"
fi
exit "$status"
